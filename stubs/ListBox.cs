// Stand-in for SP.Controls.ListBox, a third-party list control of the phone: rows of text drawn in
// alternating colours with separator lines, one of which can be selected by a tap or the Up and
// Down keys.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SP.Controls
{
    public class ListItem
    {
        public string Text;

        public ListItem(string text)
        {
            Text = text;
        }
    }

    public class ItemCollection
    {
        private readonly List<ListItem> items = new List<ListItem>();
        private readonly ListBox owner;

        internal ItemCollection(ListBox owner)
        {
            this.owner = owner;
        }

        public ListItem this[int index]
        {
            get { return items[index]; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(string text)
        {
            items.Add(new ListItem(text));
            owner.Invalidate();
        }

        /// <summary>Removing a row clears the selection.</summary>
        public void Remove(ListItem item)
        {
            items.Remove(item);
            owner.SelectedIndex = -1;
        }
    }

    public class ListBox : Control
    {
        private int selectedIndex = -1;
        private int topIndex = 0;

        public ListBox()
        {
            Items = new ItemCollection(this);
            ItemHeight = 16;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        public ItemCollection Items { get; private set; }
        public int ItemHeight { get; set; }
        public Color EvenItemColor { get; set; }
        public Color LineColor { get; set; }
        public bool WrapText { get; set; }
        public bool TruncateText { get; set; }

        /// <summary>The selected row, -1 for none; setting it scrolls the row into view.</summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                int rows = System.Math.Max(1, Height / ItemHeight);
                if (value >= 0) topIndex = System.Math.Max(System.Math.Min(topIndex, value), value - rows + 1);
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            int index = topIndex + e.Y / ItemHeight;
            if (index < Items.Count) SelectedIndex = index;
            base.OnMouseDown(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down && selectedIndex < Items.Count - 1) SelectedIndex = selectedIndex + 1;
            if (e.KeyCode == Keys.Up && selectedIndex > 0) SelectedIndex = selectedIndex - 1;
            base.OnKeyDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            StringFormat format = new StringFormat();
            if (!WrapText) format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = TruncateText ? StringTrimming.EllipsisCharacter : StringTrimming.None;
            for (int i = topIndex; i < Items.Count && (i - topIndex) * ItemHeight < Height; i++)
            {
                Rectangle row = new Rectangle(0, (i - topIndex) * ItemHeight, Width, ItemHeight);
                Color back = i == selectedIndex ? SystemColors.Highlight : (i % 2 == 1 ? EvenItemColor : BackColor);
                Color fore = i == selectedIndex ? SystemColors.HighlightText : ForeColor;
                using (SolidBrush brush = new SolidBrush(back)) e.Graphics.FillRectangle(brush, row);
                using (SolidBrush brush = new SolidBrush(fore)) e.Graphics.DrawString(Items[i].Text, Font, brush, new RectangleF(row.X + 4, row.Y + 2, row.Width - 8, row.Height - 2), format);
                using (Pen pen = new Pen(LineColor)) e.Graphics.DrawLine(pen, row.Left, row.Bottom - 1, row.Right, row.Bottom - 1);
            }
            base.OnPaint(e);
        }
    }
}
