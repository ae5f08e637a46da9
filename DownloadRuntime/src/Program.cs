using System;
using System.Windows.Forms;

namespace DownloadRuntime
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new DownloadOfficeRunitme());
        }
    }
}
