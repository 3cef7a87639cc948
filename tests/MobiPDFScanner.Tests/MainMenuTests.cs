/*
 * Checks the program's trial and main menu by running the real Main form through Ui.Run and
 * reading and writing the current user's registry. Each test that touches the registry saves the
 * values it changes and puts them back in finally. The trial test clears the trial values to force
 * a first start, then ages the stored start date to make the program refuse to start. The other
 * tests press keys on the menu and check which highlight is visible, or open Options with F1 and
 * read back the saved default path.
 */
using System;
using System.Windows.Forms;
using AlleVo.MobiPDFScanner.Professional;
using Microsoft.Win32;
using Xunit;

namespace MobiPDFScanner.Tests
{
    public class MainMenuTests : Pages
    {
        /// <summary>
        /// Names of the two trial values, encoded with Main.EncodeTo64 so the test reads and writes
        /// the same value names the program uses.
        /// </summary>
        private static readonly string Start = Main.EncodeTo64("Start");
        private static readonly string Locked = Main.EncodeTo64("locked");

        /// <summary>
        /// Subkey of HKEY_CURRENT_USER holding both trial values; Get and Put take it as a relative
        /// path.
        /// </summary>
        private const string TrialKey = "Software\\Microsoft\\Windows";

        /// <summary>
        /// Yields null both when the key is missing and when only the value is, so a null saved
        /// here later makes Put delete the value and restore the absent state.
        /// </summary>
        private static object Get(string subKey, string name)
        {
            return Registry.GetValue("HKEY_CURRENT_USER\\" + subKey, name, null);
        }

        /// <summary>Sets the value, or removes it when null.</summary>
        private static void Put(string subKey, string name, object value)
        {
            // CreateSubKey opens the key or creates it, so Put also works on a profile that has
            // never run the program; DeleteValue with false does not throw when the value is
            // already gone.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey);
            if (value != null) key.SetValue(name, value); else key.DeleteValue(name, false);
            key.Close();
        }

        private static string Date(int daysAgo)
        {
            // The local time to the minute in yyyyMMddHHmm form, moved back daysAgo days, then
            // encoded as the program stores the start value.
            return Main.EncodeTo64(DateTime.Now.AddDays(-daysAgo).ToString("yyyyMMddHHmm"));
        }

        /// <summary>
        /// A refused start shows its message and ends the program, which disposes the main form
        /// while the runtime still goes on to show it.
        /// </summary>
        private static void Refused()
        {
            Main main = null;
            // Record.Exception swallows what Ui.Run throws for the disposed form; the "OK" step
            // answers the expiry message, and main is set inside the factory so it can be checked
            // after the run.
            Record.Exception(() => Ui.Run(() => main = new Main(), Ui.Answer("OK")));
            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void FirstStartRecordsTheDateAndALockedTrialRefusesToStart()
        {
            // Kept so finally can restore the machine's own trial state, including values that did
            // not exist (null).
            object start = Get(TrialKey, Start), locked = Get(TrialKey, Locked);
            try
            {
                // With both values removed, the program treats this run as its first start.
                Put(TrialKey, Start, null);
                Put(TrialKey, Locked, null);
                // The trial notice of this first start is answered by MainMenu's OK step and
                // recorded as Messages[0]; closing main ends the run.
                Ui.Run(() => new Main(), Pages.MainMenu(Ui.On<Main>(main => main.Close())));
                // The stored value also holds hours and minutes, so only the day is compared.
                Assert.StartsWith(DateTime.Now.ToString("yyyyMMdd"), Main.DecodeFrom64((string)Get(TrialKey, Start)));
                Assert.Contains("You have 15 days remaining", Ui.Messages[0]);

                // Sixteen days on, the trial locks itself, and stays locked with the date put back.
                Put(TrialKey, Start, Date(16));
                // Sixteen days is more than the 15 the first notice announced, so this start is
                // refused.
                Refused();
                Put(TrialKey, Start, Date(0));
                Refused();
                // Messages[1] and Messages[2] come from the two refused runs, Messages[0] having
                // been the first start's notice.
                Assert.Contains("has expired", Ui.Messages[1]);
                Assert.Contains("has expired", Ui.Messages[2]);
            }
            finally
            {
                Put(TrialKey, Start, start);
                Put(TrialKey, Locked, locked);
            }
        }

        [Fact]
        public void DownAndUpMoveTheHighlightAndContinueShowsOnceThereArePages()
        {
            // Pages has emptied the images folder, so the menu opens on Start; Down goes Start,
            // Options, Exit and wraps back to Start, and Up from Start wraps to Exit.
            Ui.Run(() => new Main(), Pages.MainMenu(Ui.On<Main>(main =>
            {
                Assert.True(Ui.Find<Control>(main, "scanStartBoxHL").Visible);
                Ui.Key(main, Keys.Down);
                Assert.True(Ui.Find<Control>(main, "OptionBoxHL").Visible);
                Assert.False(Ui.Find<Control>(main, "scanStartBoxHL").Visible);
                Ui.Key(main, Keys.Down);
                Assert.True(Ui.Find<Control>(main, "ExitBoxHL").Visible);
                Ui.Key(main, Keys.Down);
                Assert.True(Ui.Find<Control>(main, "scanStartBoxHL").Visible);
                Ui.Key(main, Keys.Up);
                Assert.True(Ui.Find<Control>(main, "ExitBoxHL").Visible);
                main.Close();
            })));

            // One page on disk is enough for the menu to open on Continue instead of Start.
            Pages.Add(1, System.Drawing.Color.Red);
            Ui.Run(() => new Main(), Pages.MainMenu(Ui.On<Main>(main =>
            {
                Assert.True(Ui.Find<Control>(main, "scanContinueBoxHL").Visible);
                Assert.False(Ui.Find<Control>(main, "scanStartBoxHL").Visible);
                main.Close();
            })));
        }
    
        [Fact]
        public void F1OpensOptionsWhichShowsTheDefaultLocationAndSavesIt()
        {
            const string settings = "Software\\AlleVo\\MobiPDFScanner";
            // Restored in finally; the test needs DefaultPath unset to see the program's default.
            object saved = Get(settings, "DefaultPath");
            try
            {
                // With no DefaultPath stored, Options must show the built-in default path.
                Put(settings, "DefaultPath", null);
                // Each F1 opens Options as a dialog and the following Main step runs only once it
                // has closed, so each Options visit reads back what the one before saved.
                Ui.Run(() => new Main(), MainMenu(
                    Ui.On<Main>(main => Ui.Key(main, Keys.F1)),
                    Ui.On<Options>(options =>
                    {
                        TextBox path = Ui.Find<TextBox>(options, "txtPath");
                        Assert.Equal("\\My Documents\\My PDFs", path.Text);
                        path.Text = "\\Storage Card\\PDFs";
                        Ui.Click(Ui.Find<Control>(options, "picbtnSave"));
                    }),
                    Ui.On<Main>(main => Ui.Key(main, Keys.F1)),
                    Ui.On<Options>(options =>
                    {
                        TextBox path = Ui.Find<TextBox>(options, "txtPath");
                        Assert.Equal("\\Storage Card\\PDFs", path.Text);
                        // A press on Save shows its highlight over it, and the tap lands there.
                        path.Text = "\\Storage Card\\Scans";
                        Ui.Raise(Ui.Find<Control>(options, "picbtnSave"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        // The click lands on picbtnSaveHL, not on picbtnSave, so a saved path
                        // shows that the highlight handles the tap itself.
                        Ui.Click(Ui.Find<Control>(options, "picbtnSaveHL"));
                    }),
                    Ui.On<Main>(main => Ui.Key(main, Keys.F1)),
                    Ui.On<Options>(options =>
                    {
                        // The path typed before the highlight save is the one stored.
                        Assert.Equal("\\Storage Card\\Scans", Ui.Find<TextBox>(options, "txtPath").Text);
                        // Back leaves Options without changing the path and returns to Main.
                        Ui.Click(Ui.Find<Control>(options, "picbtnBack"));
                    }),
                    Ui.On<Main>(main => main.Close())));
            }
            finally
            {
                // If DefaultPath was absent before the test, saved is null and Put deletes the
                // value.
                Put(settings, "DefaultPath", saved);
            }
        }
    }
}
