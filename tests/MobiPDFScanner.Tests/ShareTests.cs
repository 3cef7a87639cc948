/*
 * Checks the Share form against PDFs of known sizes written into PdfFolder under a random name.
 * The test reads each list row's size text, sends one PDF by mail with Console output redirected
 * to capture the mail, and tries to open it. It then deletes that PDF and checks it is gone from
 * both disk and list. The texts of the message boxes met on the way are checked afterwards from
 * Ui.Messages.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AlleVo.MobiPDFScanner.Professional;
using Xunit;

namespace MobiPDFScanner.Tests
{
    public class ShareTests : Pages
    {
        /// <summary>
        /// Rows hold the file name, a newline, then the size; matching on name plus "\n" keeps a
        /// longer name with this prefix from matching. Returns -1 when no row has the name.
        /// </summary>
        private static int Row(SP.Controls.ListBox list, string name)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                if (list.Items[i].Text.StartsWith(name + "\n")) return i;
            }
            return -1;
        }

        [Fact]
        public void MyPdfsListsSizesSendsTheSelectedPdfByMailOpensItAndDeletesIt()
        {
            string name = "share" + Guid.NewGuid().ToString("N");
            // Traced: 512 shows as 512 B, 1536 / 1024 = 1.5 KB, 3670016 / 1048576 = 3.5 MB.
            long[] sizes = { 512, 1536, 3670016 };
            Directory.CreateDirectory(PdfFolder);
            for (int i = 0; i < sizes.Length; i++)
            {
                // Only the length matters for the size column, so the files are all zero bytes.
                File.WriteAllBytes(Path.Combine(PdfFolder, name + i + ".pdf"), new byte[sizes[i]]);
            }
            TextWriter console = Console.Out;
            StringWriter mail = new StringWriter();
            try
            {
                Ui.Run(() => new Main(), MainMenu(
                    Ui.On<Main>(main =>
                    {
                        // Down then Return on the menu opens the Share form.
                        Ui.Key(main, Keys.Down);
                        Ui.Key(main, Keys.Return);
                    }),
                    Ui.On<Share>(share =>
                    {
                        SP.Controls.ListBox list = Ui.Find<SP.Controls.ListBox>(share, "lstFiles");
                        Assert.Equal(name + "0.pdf\n512 B", list.Items[Row(list, name + "0.pdf")].Text);
                        Assert.Equal(name + "1.pdf\n1.5 KB", list.Items[Row(list, name + "1.pdf")].Text);
                        Assert.Equal(name + "2.pdf\n3.5 MB", list.Items[Row(list, name + "2.pdf")].Text);

                        list.SelectedIndex = Row(list, name + "1.pdf");
                        // The mail is read from Console output, redirected only while F1 sends it.
                        Console.SetOut(mail);
                        Ui.Key(share, Keys.F1);
                        Console.SetOut(console);
                        Assert.Contains("Subject: " + name + "1.pdf", mail.ToString());
                        Assert.Contains("Attachment: \\My Documents\\My PDFs\\" + name + "1.pdf (1536 bytes)", mail.ToString());
                        // Return on the list opens the selected PDF, which ends in the "no PDF
                        // viewer" message answered OK; F2 asks to delete, answered Yes.
                        Ui.Key(list, Keys.Return);
                        Ui.Key(share, Keys.F2);
                    }),
                    Ui.Answer("OK"),
                    Ui.Answer("Yes"),
                    Ui.On<Share>(share =>
                    {
                        Assert.False(File.Exists(Path.Combine(PdfFolder, name + "1.pdf")));
                        Assert.Equal(-1, Row(Ui.Find<SP.Controls.ListBox>(share, "lstFiles"), name + "1.pdf"));
                        Ui.Key(share, Keys.Escape);
                    }),
                    Ui.On<Main>(main => main.Close())));
                // Messages[0] is the trial notice answered by MainMenu, so the two Share messages
                // follow at 1 and 2.
                Assert.Contains("no PDF viewer", Ui.Messages[1]);
                Assert.Contains("permanently delete " + name + "1.pdf", Ui.Messages[2]);
            }
            finally
            {
                // Restored again in case a failing step left Console redirected.
                Console.SetOut(console);
                for (int i = 0; i < sizes.Length; i++) File.Delete(Path.Combine(PdfFolder, name + i + ".pdf"));
            }
        }
    }
}
