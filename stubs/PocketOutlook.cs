// Stand-in for the phone's mail program (Microsoft.WindowsMobile.PocketOutlook). The compose form
// is written to standard output: the subject, the body, and each attachment with its size.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class EmailMessage
    {
        public string Subject;
        public string BodyText;
        public List<Attachment> Attachments = new List<Attachment>();
    }

    public class Attachment
    {
        public string FileName;

        public Attachment(string fileName)
        {
            FileName = fileName;
        }
    }

    public static class MessagingApplication
    {
        public static void DisplayComposeForm(EmailMessage message)
        {
            Console.WriteLine("Subject: " + message.Subject);
            Console.WriteLine("Body: " + message.BodyText);
            foreach (Attachment attachment in message.Attachments)
            {
                Console.WriteLine("Attachment: " + attachment.FileName + " (" + new FileInfo(attachment.FileName).Length + " bytes)");
            }
        }
    }
}
