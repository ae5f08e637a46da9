// Stand-in for Excel/VSTO in this project: the few Outlook, Word and MSForms types the code names.
// Outlook records the mail the add-in composes; Word and MSForms are only named, never used.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3 }

    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }

    public class Application
    {
        public Application() { }

        /// <summary>A new mail item (the only item kind kept here).</summary>
        public dynamic CreateItem(OlItemType ItemType)
        {
            if (ItemType != OlItemType.olMailItem) throw new NotSupportedException("Only mail items are kept by this stand-in.");
            var m = new MailItem(this);
            HostItems.Add(m);
            return m;
        }

        /// <summary>Host-only: the items created by any Outlook, in order.</summary>
        public static List<MailItem> HostItems { get; } = new List<MailItem>();
    }

    public class MailItem
    {
        internal MailItem(Application app) { Application = app; }
        public Application Application { get; }
        public string To { get; set; } = "";
        public string CC { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public string HTMLBody { get; set; } = "";
        public OlBodyFormat BodyFormat { get; set; } = OlBodyFormat.olFormatHTML;

        /// <summary>Host-only: whether Display was called, and with Modal.</summary>
        public bool HostDisplayed { get; private set; }
        public bool HostDisplayedModal { get; private set; }
        public bool HostSent { get; private set; }

        public void Display(object Modal = null)
        {
            HostDisplayed = true;
            HostDisplayedModal = Modal is bool b && b;
        }

        public void Send() => HostSent = true;
    }
}

namespace Microsoft.Office.Interop.Word
{
    // Named only by the project's own Word declarations.
    public interface Window { }
    public interface Documents : System.Collections.IEnumerable { }
    public interface Document { }
    public interface Selection { }
}

namespace Microsoft.Office.Interop.MSForms
{
    /// <summary>Only imported by the code (SqlCelRibbon.WebCrawlPane.cs); an unusual name so nothing clashes with WinForms.</summary>
    public static class MSFormsStandInMarker
    {
    }
}
