// Stand-in for DllWrapper.FeedBack, which mails a user's feedback to support. There is no mail
// server here: the message, with its attachment, is written as an .eml file into the pickup folder
// named by the setting "FeedBack.PickupDirectory" (default: FeedBackMail beside the program).
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;

namespace DllWrapper.FeedBack
{
    public static class FeedBack
    {
        public static string PickupDirectory { get; } = ConfigurationManager.AppSettings["FeedBack.PickupDirectory"]
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FeedBackMail");

        public static bool SendMail(int pid, string email, string content, string attachmentPath)
        {
            Directory.CreateDirectory(PickupDirectory);
            using (var message = new MailMessage(email, "support@localhost", "Feedback " + pid, content ?? string.Empty))
            using (var client = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = PickupDirectory })
            {
                if (!string.IsNullOrEmpty(attachmentPath) && File.Exists(attachmentPath))
                {
                    message.Attachments.Add(new Attachment(attachmentPath));
                }
                client.Send(message);
            }
            return true;
        }
    }
}
