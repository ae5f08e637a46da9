/*
 * Opens a new HTML mail message in Outlook with a preset recipient and body for the user to finish
 * and send. If any step throws, it shows a message box with an address to write to instead.
 */
using Microsoft.Office.Interop.Outlook;
using System;

namespace PelnoVia
{
    class ConnectAuthor
    {
        public static void ConnectMe()
        {
            try
            {
                // Starts the Outlook program before the COM object is made; if the executable
                // cannot be started, this throws and the catch branch shows the fallback message.
                System.Diagnostics.Process.Start("OUTLOOK.exe");
                // Outlook.Application's coclass is CLSID 0006F03A-0000-0000-C000-000000000046, so the typed
                // constructor makes the same COM activation; under Mono, Activator.CreateInstance of the
                // type from Type.GetTypeFromCLSID (System.__ComObject) aborts the whole runtime.
                object OutlookInstance = new Microsoft.Office.Interop.Outlook.Application();
                // The cast to the typed Application gives access to CreateItem, which builds the
                // mail item.
                Microsoft.Office.Interop.Outlook.Application outlookApp = (Microsoft.Office.Interop.Outlook.Application)OutlookInstance;
                MailItem mailItem = (MailItem)outlookApp.CreateItem(OlItemType.olMailItem);
                mailItem.To = "author@mail.example";
                mailItem.BodyFormat = OlBodyFormat.olFormatHTML;
                mailItem.HTMLBody = "您好，王先生：<br><br><br><br><br><br><br><br><br><br><br><br><br><br><br><br><br>" +
                    @"<font color='orange'><hr color='ff0000'></font>" +
                 "如果您在使用SqlCel的过程中遇到任何问题或者对SqlCel有任何意见或建议可以写信给作者。<br>您的来信作者会第一时间在手机上收到并尽可能及时回复";
                // Passing true shows the message modally, so this call returns only once the mail
                // window is closed.
                mailItem.Display(true);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("SqlCel在尝试调用Outlook时失败，您可以发送邮件到author@mail.example联系作者,作者会第一时间收到来信并尽可能及时回复！");
            }
        }
    }
}
