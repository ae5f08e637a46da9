// Stand-in for Excel/VSTO in this project: the VSTO ribbon classes the designers build (tabs, groups,
// buttons, menus, split buttons, check boxes), kept as a plain tree the host window shows; a click in the
// window calls the control's host-only PerformClick().
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public interface IRibbonExtension
    {
    }

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control) { Control = control; }
        public RibbonControl Control { get; }
    }

    public class RibbonUIEventArgs : EventArgs
    {
        public RibbonUIEventArgs(IRibbonUI ribbonUI) { RibbonUI = ribbonUI; }
        public IRibbonUI RibbonUI { get; }
    }

    public sealed class RibbonPosition
    {
        internal RibbonPosition() { }
    }

    public sealed class RibbonPositionFactory
    {
        internal RibbonPositionFactory() { }
        public RibbonPosition AfterOfficeId(string officeId) => new RibbonPosition();
    }

    /// <summary>Creates the ribbon controls (the designers call Factory.CreateRibbonX()).</summary>
    public class RibbonFactory
    {
        public RibbonFactory() { }
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
        public RibbonSplitButton CreateRibbonSplitButton() => new RibbonSplitButton();
        public RibbonMenu CreateRibbonMenu() => new RibbonMenu();
        public RibbonCheckBox CreateRibbonCheckBox() => new RibbonCheckBox();
        public RibbonPositionFactory RibbonPosition { get; } = new RibbonPositionFactory();
    }

    /// <summary>A list of ribbon parts; adding one makes this list's owner its parent.</summary>
    public class RibbonComponentCollection<T> : IEnumerable<T> where T : RibbonComponent
    {
        readonly object owner;
        readonly List<T> list = new List<T>();
        internal RibbonComponentCollection(object owner) { this.owner = owner; }

        public void Add(T item) { item.Owner = owner; list.Add(item); }
        public void Insert(int index, T item) { item.Owner = owner; list.Insert(index, item); }
        public bool Remove(T item) => list.Remove(item);
        public void Clear() => list.Clear();
        public int Count => list.Count;
        public T this[int index] => list[index];
        public T this[string name] => list.FirstOrDefault(x => x.Name == name);
        public IEnumerator<T> GetEnumerator() => list.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class RibbonComponent : Component
    {
        internal object Owner;
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        /// <summary>The tab, group, menu or split button holding this part (null at the top).</summary>
        public RibbonComponent Parent => Owner as RibbonComponent;
        /// <summary>The ribbon this part belongs to.</summary>
        public RibbonBase Ribbon => Owner as RibbonBase ?? (Owner as RibbonComponent)?.Ribbon;
        public IRibbonUI RibbonUI => Ribbon?.RibbonUI;
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void ResumeLayout() { }
        public void PerformLayout() { }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        public string Label { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public string KeyTip { get; set; }
    }

    public class RibbonButton : RibbonControl
    {
        internal RibbonButton() { }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public RibbonControlSize ControlSize { get; set; } = RibbonControlSize.RibbonControlSizeRegular;
        public string Description { get; set; }
        public event RibbonControlEventHandler Click;
        /// <summary>Host-only: a click on the button.</summary>
        public void PerformClick() { if (Enabled) Click?.Invoke(this, new RibbonControlEventArgs(this)); }
    }

    public class RibbonSplitButton : RibbonControl
    {
        internal RibbonSplitButton() { Items = new RibbonComponentCollection<RibbonControl>(this); }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public RibbonControlSize ControlSize { get; set; } = RibbonControlSize.RibbonControlSizeRegular;
        public RibbonComponentCollection<RibbonControl> Items { get; }
        public event RibbonControlEventHandler Click;
        /// <summary>Host-only: a click on the button part (the items are clicked through their own PerformClick).</summary>
        public void PerformClick() { if (Enabled) Click?.Invoke(this, new RibbonControlEventArgs(this)); }
    }

    public class RibbonMenu : RibbonControl
    {
        internal RibbonMenu() { Items = new RibbonComponentCollection<RibbonControl>(this); }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public RibbonControlSize ControlSize { get; set; } = RibbonControlSize.RibbonControlSizeRegular;
        public bool Dynamic { get; set; }
        public RibbonComponentCollection<RibbonControl> Items { get; }
    }

    public class RibbonCheckBox : RibbonControl
    {
        internal RibbonCheckBox() { }
        public bool Checked { get; set; }
        public event RibbonControlEventHandler Click;
        /// <summary>Host-only: a click on the check box (toggles Checked, then raises Click, as Office does).</summary>
        public void PerformClick()
        {
            if (!Enabled) return;
            Checked = !Checked;
            Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonGroup : RibbonComponent
    {
        internal RibbonGroup() { Items = new RibbonComponentCollection<RibbonControl>(this); }
        public string Label { get; set; } = "";
        public bool Visible { get; set; } = true;
        public RibbonComponentCollection<RibbonControl> Items { get; }
    }

    public class RibbonTab : RibbonComponent
    {
        internal RibbonTab() { Groups = new RibbonComponentCollection<RibbonGroup>(this); }
        public string Label { get; set; } = "";
        public string KeyTip { get; set; }
        public bool Visible { get; set; } = true;
        public string ControlId { get; set; }
        public RibbonPosition Position { get; set; }
        public RibbonComponentCollection<RibbonGroup> Groups { get; }
    }

    /// <summary>The base of a designer ribbon (partial class X : RibbonBase).</summary>
    public class RibbonBase : Component, IRibbonExtension
    {
        internal static readonly List<RibbonBase> Created = new List<RibbonBase>();
        IRibbonUI ribbonUI;

        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory ?? throw new ArgumentNullException(nameof(factory));
            Tabs = new RibbonComponentCollection<RibbonTab>(this);
            lock (Created) Created.Add(this);
        }

        public RibbonFactory Factory { get; }
        public RibbonComponentCollection<RibbonTab> Tabs { get; }
        public string Name { get; set; } = "";
        public string RibbonType { get; set; } = "";
        public object Tag { get; set; }
        /// <summary>Null until the host has loaded the ribbon.</summary>
        public IRibbonUI RibbonUI => ribbonUI;

        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void ResumeLayout() { }
        public void PerformLayout() { }

        public event RibbonUIEventHandler Load;
        public event EventHandler Close;

        /// <summary>Host-only: the ribbon is shown (gives it its IRibbonUI, then raises Load).</summary>
        public void RaiseLoad(IRibbonUI ui = null)
        {
            ribbonUI = ui ?? ribbonUI ?? new OfficeStandIn.RibbonUIHost(this);
            Load?.Invoke(this, new RibbonUIEventArgs(ribbonUI));
        }

        /// <summary>Host-only: the ribbon is closed (raises Close).</summary>
        public void RaiseClose() => Close?.Invoke(this, EventArgs.Empty);

        /// <summary>Host-only: every control of the ribbon (tabs, groups, and controls inside menus), depth first.</summary>
        public IEnumerable<RibbonComponent> HostAllComponents()
        {
            foreach (var t in Tabs)
            {
                yield return t;
                foreach (var g in t.Groups)
                {
                    yield return g;
                    foreach (var c in Walk(g.Items)) yield return c;
                }
            }
        }

        static IEnumerable<RibbonComponent> Walk(IEnumerable<RibbonControl> items)
        {
            foreach (var c in items)
            {
                yield return c;
                var sub = (c as RibbonMenu)?.Items ?? (c as RibbonSplitButton)?.Items;
                if (sub != null) foreach (var s in Walk(sub)) yield return s;
            }
        }

        /// <summary>Host-only: the control with this Name (null if none).</summary>
        public RibbonComponent HostFind(string name) => HostAllComponents().FirstOrDefault(c => c.Name == name);
    }

    /// <summary>The base of the generated ThisRibbonCollection (Globals.Ribbons).</summary>
    public class RibbonCollectionBase : IEnumerable<IRibbonExtension>
    {
        public RibbonCollectionBase() { }
        public RibbonCollectionBase(RibbonFactory factory) { }

        IEnumerable<RibbonBase> All()
        {
            var loaded = Microsoft.Office.Tools.AddInBase.HostLoaded.SelectMany(a => a.Ribbons).ToList();
            List<RibbonBase> created; lock (RibbonBase.Created) created = RibbonBase.Created.ToList();
            created.Reverse();
            return loaded.Concat(created);
        }

        /// <summary>The ribbon of type T the add-in created (null if none).</summary>
        protected T GetRibbon<T>() where T : RibbonBase => All().OfType<T>().FirstOrDefault();

        public IEnumerator<IRibbonExtension> GetEnumerator() => All().Distinct().Cast<IRibbonExtension>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace OfficeStandIn
{
    /// <summary>The IRibbonUI the host gives a loaded ribbon: ActivateTab selects the tab in the host window.</summary>
    public sealed class RibbonUIHost : IRibbonUI
    {
        internal RibbonUIHost(Microsoft.Office.Tools.Ribbon.RibbonBase ribbon) { Ribbon = ribbon; }
        public Microsoft.Office.Tools.Ribbon.RibbonBase Ribbon { get; }
        /// <summary>The tab last passed to ActivateTab.</summary>
        public string ActiveTabId { get; private set; }
        public event EventHandler TabActivated;
        public event EventHandler Invalidated;

        public void ActivateTab(string ControlID)
        {
            if (!Ribbon.Tabs.Any(t => t.Name == ControlID || t.ControlId == ControlID))
                throw new ArgumentException("No tab with id " + ControlID);
            ActiveTabId = ControlID;
            TabActivated?.Invoke(this, EventArgs.Empty);
        }

        public void Invalidate() => Invalidated?.Invoke(this, EventArgs.Empty);
        public void InvalidateControl(string ControlID) => Invalidated?.Invoke(this, EventArgs.Empty);
    }
}
