// Stand-in for Excel/VSTO in this project: the VSTO add-in base (AddInBase and the host's loading
// sequence), custom task panes, and the factory interfaces the project's own declarations extend.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    /// <summary>The VSTO object factory (the code calls only GetRibbonFactory).</summary>
    public interface Factory
    {
        RibbonFactory GetRibbonFactory();
    }

    public class CustomTaskPane : IDisposable
    {
        bool visible;
        MsoCTPDockPosition dock = MsoCTPDockPosition.msoCTPDockPositionRight;
        int width = 250, height = 250;

        internal CustomTaskPane(CustomTaskPaneCollection owner, UserControl control, string title) { Owner = owner; Control = control; Title = title; }

        internal CustomTaskPaneCollection Owner;
        public UserControl Control { get; }
        public string Title { get; }
        public object Window => null;

        /// <summary>Shown while true (the host window docks it); VisibleChanged follows every change.</summary>
        public bool Visible
        {
            get => visible;
            set { if (visible == value) return; visible = value; VisibleChanged?.Invoke(this, EventArgs.Empty); Owner?.OnChanged(); }
        }

        public MsoCTPDockPosition DockPosition
        {
            get => dock;
            set { dock = value; DockPositionChanged?.Invoke(this, EventArgs.Empty); Owner?.OnChanged(); }
        }

        public int Width { get => width; set { width = value; Owner?.OnChanged(); } }
        public int Height { get => height; set { height = value; Owner?.OnChanged(); } }

        public event EventHandler VisibleChanged;
        public event EventHandler DockPositionChanged;

        public void Dispose() => Owner?.Remove(this);
    }

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IDisposable
    {
        static readonly List<CustomTaskPaneCollection> instances = new List<CustomTaskPaneCollection>();
        readonly List<CustomTaskPane> list = new List<CustomTaskPane>();

        public CustomTaskPaneCollection()
        {
            lock (instances) instances.Add(this);
            HostInstanceCreated?.Invoke(this, EventArgs.Empty);
        }

        public int Count => list.Count;
        public CustomTaskPane this[int index] => list[index];

        public CustomTaskPane Add(UserControl control, string title)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            var p = new CustomTaskPane(this, control, title);
            list.Add(p);
            OnChanged();
            return p;
        }

        public bool Remove(CustomTaskPane customTaskPane)
        {
            bool r = list.Remove(customTaskPane);
            if (r) { customTaskPane.Owner = null; OnChanged(); }
            return r;
        }

        public void RemoveAt(int index) => Remove(list[index]);

        public void Dispose() { foreach (var p in list.ToList()) Remove(p); }

        public IEnumerator<CustomTaskPane> GetEnumerator() => list.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Host-only: a pane was added or removed, or one changed Visible, DockPosition or size.</summary>
        public event EventHandler HostChanged;

        /// <summary>Host-only: every collection created so far (the window shows their panes).</summary>
        public static IReadOnlyList<CustomTaskPaneCollection> HostInstances { get { lock (instances) return instances.ToList(); } }

        /// <summary>Host-only: raised when a collection is created.</summary>
        public static event EventHandler HostInstanceCreated;

        internal void OnChanged() => HostChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The base of ThisAddIn. Its generated half overrides Initialize (takes HostApplication),
    /// CreateRibbonObjects, FinishInitialization (InternalStartup, then OnStartup) and may override
    /// RequestComAddInAutomationService. The host calls LoadInto, as Excel does when it loads the add-in.</summary>
    public abstract class AddInBase : Component
    {
        static readonly List<AddInBase> loaded = new List<AddInBase>();
        RibbonBase[] ribbons = new RibbonBase[0];

        protected AddInBase() { }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>The Excel the add-in is loaded into.</summary>
        protected Microsoft.Office.Interop.Excel.Application HostApplication { get; private set; }

        protected T GetHostItem<T>(Type type, string cookie) where T : class => HostApplication as T;

        protected virtual void Initialize() { }
        protected virtual void FinishInitialization() { }
        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);
        protected virtual RibbonBase[] CreateRibbonObjects() => new RibbonBase[0];
        protected virtual object RequestComAddInAutomationService() => null;

        /// <summary>Host-only: the ribbons made by CreateRibbonObjects.</summary>
        public IReadOnlyList<RibbonBase> Ribbons => ribbons;

        /// <summary>Host-only: the ProgId the add-in was loaded under (null before LoadInto).</summary>
        public string HostProgId { get; private set; }

        /// <summary>Host-only: the add-ins loaded and not unloaded.</summary>
        public static IReadOnlyList<AddInBase> HostLoaded { get { lock (loaded) return loaded.ToList(); } }

        /// <summary>Host-only: Excel's loading sequence - remember app, Initialize(), CreateRibbonObjects(),
        /// FinishInitialization() (Startup), register RequestComAddInAutomationService() under progId in
        /// app.COMAddIns, then raise each ribbon's Load.</summary>
        public void LoadInto(Microsoft.Office.Interop.Excel.Application app, string progId)
        {
            HostApplication = app ?? throw new ArgumentNullException(nameof(app));
            HostProgId = progId;
            Initialize();
            ribbons = CreateRibbonObjects() ?? new RibbonBase[0];
            lock (loaded) loaded.Add(this);
            FinishInitialization();
            app.COMAddIns.Register(progId, RequestComAddInAutomationService());
            foreach (var r in ribbons) r.RaiseLoad();
        }

        /// <summary>Host-only: Excel unloading the add-in (ribbons' Close, then Shutdown).</summary>
        public void Unload()
        {
            foreach (var r in ribbons) r.RaiseClose();
            OnShutdown();
            lock (loaded) loaded.Remove(this);
        }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    /// <summary>The VSTO Excel object factory; the project's own ApplicationFactory extends it.</summary>
    public interface Factory : Microsoft.Office.Tools.Factory
    {
    }
}

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    // Only imported by the code; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}
