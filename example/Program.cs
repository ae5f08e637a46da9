// The program's start. It does Excel's part: it creates the (stand-in) Excel with a workbook, loads the
// add-in as Excel loads a VSTO add-in, and shows the host window.
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Creates Excel with one workbook and loads the add-in "PelnoVia" into it: startup events, ribbon
        /// (ThisRibbonCollection) and its Load, the automation object in COMAddIns.
        /// </summary>
        public static PelnoVia.ThisAddIn LoadAddIn(out Excel.Application excel)
        {
            excel = new Excel.Application();
            excel.Workbooks.Add();
            var addIn = new PelnoVia.ThisAddIn();
            addIn.LoadInto(excel, "PelnoVia");
            return addIn;
        }

        [STAThread]
        private static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            Excel.Application excel;
            var addIn = LoadAddIn(out excel);
            System.Windows.Forms.Application.Run(new OfficeStandIn.HostWindow(excel, addIn));
            addIn.Unload();
        }
    }
}
