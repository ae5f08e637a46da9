//------------------------------------------------------------------------------
// The part of ThisAddIn that Visual Studio generates for an Excel add-in (missing from the first
// commit): the host's Application, the task panes, the start sequence and Globals.
//------------------------------------------------------------------------------

namespace PelnoVia
{
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;

        internal Microsoft.Office.Interop.Excel.Application Application;

        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.HostApplication;
            this.CustomTaskPanes = new Microsoft.Office.Tools.CustomTaskPaneCollection();
            Globals.ThisAddIn = this;
            Globals.Factory = new ExcelFactory();
            Globals.Ribbons = new ThisRibbonCollection();
        }

        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        protected override Microsoft.Office.Tools.Ribbon.RibbonBase[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.RibbonBase[] { new SqlCelRibbon() };
        }

        private sealed class ExcelFactory : Microsoft.Office.Tools.Excel.ApplicationFactory
        {
            public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
            {
                return new Microsoft.Office.Tools.Ribbon.RibbonFactory();
            }

            // No code of the add-in asks for host items; the stand-in host has none to give.
            public Microsoft.Office.Tools.Excel.Workbook GetVstoObject(Microsoft.Office.Interop.Excel._Workbook workbook)
            {
                throw new System.NotSupportedException();
            }

            public Microsoft.Office.Tools.Excel.Worksheet GetVstoObject(Microsoft.Office.Interop.Excel._Worksheet worksheet)
            {
                throw new System.NotSupportedException();
            }

            public Microsoft.Office.Tools.Excel.ListObject GetVstoObject(Microsoft.Office.Interop.Excel.ListObject listObject)
            {
                throw new System.NotSupportedException();
            }
        }
    }

    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn;

        internal static Microsoft.Office.Tools.Excel.ApplicationFactory Factory;

        internal static ThisRibbonCollection Ribbons;
    }
}
