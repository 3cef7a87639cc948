/* Stand-in for the phone OS's hotkey calls in coredll.dll. It keeps the table of claimed keys as
   the OS does and answers as the OS does: non-zero when it claims a key, 0 when that key is
   already claimed or, for UnregisterHotKey, when the window holds no such id. No key is pressed
   here: a run delivers WM_HOTKEY itself with MessageWindow.SendMessage. */
#define MAX_HOTKEYS 256

static struct { void *hwnd; int id; int modifiers; int key; } hotkeys[MAX_HOTKEYS];
static int count;

int RegisterHotKey(void *hwnd, int id, int modifiers, int key)
{
    int i;
    for (i = 0; i < count; i++)
        if (hotkeys[i].modifiers == modifiers && hotkeys[i].key == key)
            return 0;
    if (count == MAX_HOTKEYS)
        return 0;
    hotkeys[count].hwnd = hwnd;
    hotkeys[count].id = id;
    hotkeys[count].modifiers = modifiers;
    hotkeys[count].key = key;
    count++;
    return 1;
}

int UnregisterHotKey(void *hwnd, int id)
{
    int i;
    for (i = 0; i < count; i++)
        if (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
            hotkeys[i] = hotkeys[--count];
            return 1;
        }
    return 0;
}
