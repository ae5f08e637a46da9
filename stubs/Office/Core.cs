// Stand-in for Excel/VSTO in this project: the Office core types the code names (COM add-ins list,
// command bars, the ribbon UI handle, enums), with host-only members marked as such.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }

    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0, msoCTPDockPositionTop = 1, msoCTPDockPositionRight = 2,
        msoCTPDockPositionBottom = 3, msoCTPDockPositionFloating = 4
    }

    /// <summary>The handle Office gives a loaded ribbon.</summary>
    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
        void ActivateTab(string ControlID);
    }

    public class COMAddIn
    {
        internal COMAddIn(string progId, object obj) { ProgId = progId; Description = progId; Object = obj; }
        public string ProgId { get; }
        public string Description { get; set; }
        public string Guid { get; } = System.Guid.NewGuid().ToString("B").ToUpperInvariant();
        public bool Connect { get; set; } = true;
        /// <summary>What the add-in's RequestComAddInAutomationService returned (null when it has none).</summary>
        public dynamic Object { get; set; }
    }

    public class COMAddIns : IEnumerable
    {
        readonly List<COMAddIn> list = new List<COMAddIn>();

        public int Count => list.Count;

        /// <summary>An add-in by ProgId or description, or by 1-based position. (The PIA takes ref object;
        /// the code passes the name directly.)</summary>
        public COMAddIn Item(object Index)
        {
            if (Index is string s)
                return list.FirstOrDefault(a => string.Equals(a.ProgId, s, StringComparison.OrdinalIgnoreCase))
                    ?? list.FirstOrDefault(a => string.Equals(a.Description, s, StringComparison.OrdinalIgnoreCase))
                    ?? throw new System.Runtime.InteropServices.COMException("The add-in '" + s + "' is not registered.", unchecked((int)0x8002000B));
            int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
            if (i < 1 || i > list.Count) throw new System.Runtime.InteropServices.COMException("Invalid index.", unchecked((int)0x8002000B));
            return list[i - 1];
        }

        public void Update() { }

        /// <summary>Host-only: registers (or replaces) a loaded add-in and its automation object.</summary>
        public COMAddIn Register(string progId, object automationObject)
        {
            list.RemoveAll(a => string.Equals(a.ProgId, progId, StringComparison.OrdinalIgnoreCase));
            var a = new COMAddIn(progId, automationObject);
            list.Add(a);
            return a;
        }

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBarControl
    {
        internal CommandBarControl(CommandBar parent) { Parent = parent; }
        public CommandBar Parent { get; }
        public string Caption { get; set; } = "";
        public string Tag { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public void Delete(object Temporary = null) => Parent.Controls.Remove(this);
    }

    public class CommandBarButton : CommandBarControl
    {
        internal CommandBarButton(CommandBar parent) : base(parent) { }
        public int FaceId { get; set; }
        public event _CommandBarButtonEvents_ClickEventHandler Click;
        /// <summary>Runs the button's Click handlers, as a click on the menu item does.</summary>
        public void Execute() { bool cancel = false; Click?.Invoke(this, ref cancel); }
    }

    public class CommandBarControls : IEnumerable
    {
        readonly CommandBar bar;
        readonly List<CommandBarControl> list = new List<CommandBarControl>();
        internal CommandBarControls(CommandBar b) { bar = b; }
        public int Count => list.Count;
        public CommandBarControl this[object Index] => Index is string s ? list.First(c => c.Caption == s) : list[Convert.ToInt32(Index) - 1];
        /// <summary>Adds a button (msoControlButton, the only kind kept here).</summary>
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            var b = new CommandBarButton(bar);
            int at = Before == null || Before is System.Reflection.Missing ? list.Count : Math.Max(0, Math.Min(list.Count, Convert.ToInt32(Before) - 1));
            list.Insert(at, b);
            return b;
        }
        internal void Remove(CommandBarControl c) => list.Remove(c);
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class CommandBar
    {
        readonly CommandBars owner;
        internal CommandBar(CommandBars o, string name) { owner = o; Name = name; Controls = new CommandBarControls(this); }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public CommandBarControls Controls { get; }
        public void Delete() => owner.Remove(this);

        /// <summary>Shows the buttons as a popup menu at the mouse; choosing one runs its Click handlers.</summary>
        public void ShowPopup()
        {
            var menu = new System.Windows.Forms.ContextMenuStrip();
            foreach (CommandBarButton b in Controls) menu.Items.Add(b.Caption).Click += (s, e) => b.Execute();
            menu.Show(System.Windows.Forms.Cursor.Position);
        }
    }

    public class CommandBars : IEnumerable
    {
        readonly List<CommandBar> list = new List<CommandBar>();
        internal CommandBars()
        {
            foreach (var n in new[] { "Worksheet Menu Bar", "Cell", "Row", "Column", "Ply" }) list.Add(new CommandBar(this, n));
        }

        public int Count => list.Count;

        public CommandBar this[object Index]
        {
            get
            {
                if (Index is string s)
                    return list.FirstOrDefault(b => string.Equals(b.Name, s, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException("Value does not fall within the expected range.");
                int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
                if (i < 1 || i > list.Count) throw new ArgumentException("Value does not fall within the expected range.");
                return list[i - 1];
            }
        }

        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            var b = new CommandBar(this, Name as string ?? "Custom " + (list.Count + 1));
            list.Add(b);
            return b;
        }

        internal void Remove(CommandBar b)
        {
            if (list.IndexOf(b) < 5) throw new System.Runtime.InteropServices.COMException("Method 'Delete' of object 'CommandBar' failed");
            list.Remove(b);
        }

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }
}
