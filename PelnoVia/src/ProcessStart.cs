/*
 * Launches desktop programs by executable name and opens fixed web addresses, each through a
 * static method that passes one hard-coded string to Process.Start. Every method catches any
 * exception from the start attempt and shows its message in a message box, so a missing program or
 * handler never reaches the caller.
 */
using System;

namespace PelnoVia
{
    partial class ProcessStart
    {
        /// <summary>
        /// Opens a fixed web address through Process.Start. The returned Process is not kept, so
        /// the method returns at once and does not wait for or track what was opened.
        /// </summary>
        public static void StartVedioHelp()
        {
            try
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.Start("http://v.xue.taobao.com/learn.htm?spm=a2174.7365753.0.0.AOOrIN&courseId=97849");
            }
            catch (Exception ex)
            {
                // The exception is shown to the user and not rethrown, so callers of these methods
                // never receive it.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Starts a program by its bare executable name, with no path, and leaves the operating
        /// system to locate it. A name it cannot resolve raises an exception that ends in the
        /// message box below.
        /// </summary>
        public static void StartOutlook()
        {
            try
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.Start("OUTLOOK.exe");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void StartPPT()
        {
            try
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.Start("powerpnt.exe");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void StartWord()
        {
            try
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.Start("Winword.exe");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void StartNotepad()
        {
            try
            {
                System.Diagnostics.Process.Start("notepad.exe");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens another fixed web address in the same way as StartVedioHelp.
        /// </summary>
        public static void StartBaidu()
        {
            try
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.Start("https://www.baidu.com");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void StartExcelHome()
        {
            try
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.Start("http://www.excelhome.net/");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void StartEling()
        {
            try
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.Start("http://www.excelbbx.net");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public static void StartQuaviMex()
        {
            try
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.Start("http://www.quavimex.example");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

    }
}
