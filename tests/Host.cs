using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The add-in started once, as example/ starts it, on one UI thread with a message loop (as in Excel).
    // Tests run their clicks there through Ui(...). Message boxes are answered with Reply and recorded.
    public static class Host
    {
        public static Excel.Application Excel;
        public static ThisAddIn AddIn;
        public static SqlCelRibbon Ribbon;
        public static DialogResult Reply = DialogResult.OK;
        public static readonly List<string> Messages = new List<string>();
        static Form anchor;

        static Host()
        {
            // The UI thread fills locals: it may not touch this class's statics before this constructor ends.
            var ready = new ManualResetEvent(false);
            Form form = null;
            Excel.Application excel = null;
            ThisAddIn addIn = null;
            Exception failed = null;
            var thread = new Thread(() =>
            {
                try
                {
                    form = new Form();
                    _ = form.Handle;
                    addIn = Example.Program.LoadAddIn(out excel);
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => AnswerBoxes();
                    timer.Start();
                }
                catch (Exception e)
                {
                    failed = e;
                    ready.Set();
                    return;
                }
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            if (failed != null) throw new InvalidOperationException("The host did not start", failed);
            // The message loop ends before the runner unloads the domain, so no paint on the UI thread is cut off.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { form.BeginInvoke((MethodInvoker)Application.ExitThread); thread.Join(5000); };
            anchor = form;
            Excel = excel;
            AddIn = addIn;
            Ribbon = (SqlCelRibbon)addIn.Ribbons[0];
        }

        public static void Ui(Action action)
        {
            Exception error = null;
            anchor.Invoke((MethodInvoker)(() => { try { action(); } catch (Exception e) { error = e; } }));
            if (error != null) throw new TargetInvocationException(error);
        }

        public static T Ui<T>(Func<T> func)
        {
            T result = default(T);
            Ui(() => { result = func(); });
            return result;
        }

        // Loads a new add-in into the same Excel, as when Excel starts again.
        public static void Restart()
        {
            Ui(() =>
            {
                AddIn.Unload();
                AddIn = new ThisAddIn();
                AddIn.LoadInto(Excel, "PelnoVia");
                Ribbon = (SqlCelRibbon)AddIn.Ribbons[0];
            });
        }

        // The open forms of the given type (on the UI thread).
        public static List<T> Forms<T>() where T : Form
        {
            return Ui(() => Application.OpenForms.OfType<T>().ToList());
        }

        static void AnswerBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                Messages.Add(box.Text + ": " + text);
                box.DialogResult = Reply;
                box.Close();
            }
        }
    }
}
