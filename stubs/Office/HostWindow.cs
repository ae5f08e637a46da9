// Stand-in for Excel/VSTO in this project: the host window - the add-in's ribbon as buttons, a grid of
// the active sheet (select, double-click, type), sheet tabs, and the custom task panes at the right.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace OfficeStandIn
{
    public class HostWindow : Form
    {
        readonly Excel.Application app;
        readonly AddInBase addIn;
        readonly TabControl ribbonTabs = new TabControl { Dock = DockStyle.Top, Height = 290 };
        readonly DataGridView grid = new DataGridView();
        readonly ToolStrip sheetTabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        readonly Panel paneHost = new Panel { Dock = DockStyle.Right, Width = 0 };
        readonly StatusStrip status = new StatusStrip();
        readonly ToolStripStatusLabel statusText = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        readonly Timer timer = new Timer { Interval = 150 };
        volatile bool dirty = true, panesDirty = true;
        bool syncing;
        Excel.Worksheet shownSheet;
        readonly List<Action> checkBoxSync = new List<Action>();

        /// <summary>The window of the stand-in Excel: app's active workbook, and addIn's ribbons and task panes.</summary>
        public HostWindow(Excel.Application app, AddInBase addIn)
        {
            this.app = app ?? throw new ArgumentNullException(nameof(app));
            this.addIn = addIn;
            Text = app.Caption;
            Width = 1400; Height = 950;

            grid.Dock = DockStyle.Fill;
            grid.VirtualMode = true;
            grid.AllowUserToAddRows = false; grid.AllowUserToDeleteRows = false; grid.AllowUserToResizeRows = false;
            grid.EditMode = DataGridViewEditMode.EditProgrammatically;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.RowHeadersWidth = 60;
            grid.CellValueNeeded += Grid_CellValueNeeded;
            grid.CellValuePushed += Grid_CellValuePushed;
            grid.CellFormatting += Grid_CellFormatting;
            grid.SelectionChanged += Grid_SelectionChanged;
            grid.CellDoubleClick += Grid_CellDoubleClick;
            grid.KeyDown += Grid_KeyDown;
            grid.KeyPress += (s, e) => { if (!char.IsControl(e.KeyChar) && grid.CurrentCell != null && !grid.IsCurrentCellInEditMode) grid.BeginEdit(false); };
            grid.RowPostPaint += (s, e) =>
            {
                var rect = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth - 4, e.RowBounds.Height);
                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), grid.RowHeadersDefaultCellStyle.Font ?? Font, rect,
                    SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
            };

            status.Items.Add(statusText);
            Controls.Add(grid);
            Controls.Add(paneHost);
            Controls.Add(sheetTabs);
            Controls.Add(ribbonTabs);
            Controls.Add(status);

            BuildRibbon();
            app.HostModelChanged += (s, e) => dirty = true;
            CustomTaskPaneCollection.HostInstanceCreated += OnPaneCollection;
            foreach (var c in CustomTaskPaneCollection.HostInstances) c.HostChanged += (s, e) => panesDirty = true;
            if (app.HostInputBoxHandler == null) app.HostInputBoxHandler = AskInput;
            timer.Tick += (s, e) => { if (panesDirty) { panesDirty = false; RefreshPanes(); } if (dirty && app.ScreenUpdating) { dirty = false; RefreshAll(); } };
            timer.Start();
        }

        void OnPaneCollection(object sender, EventArgs e)
        {
            ((CustomTaskPaneCollection)sender).HostChanged += (s, a) => panesDirty = true;
            panesDirty = true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            CustomTaskPaneCollection.HostInstanceCreated -= OnPaneCollection;
            timer.Stop();
            base.OnFormClosed(e);
        }

        // ------------------------------------------------------------------ ribbon

        void BuildRibbon()
        {
            ribbonTabs.TabPages.Clear();
            checkBoxSync.Clear();
            if (addIn == null) { ribbonTabs.Visible = false; return; }
            foreach (var ribbon in addIn.Ribbons)
            {
                if (ribbon.RibbonUI is RibbonUIHost ui) ui.TabActivated += (s, e) => SelectTab(ui.ActiveTabId);
                foreach (var tab in ribbon.Tabs)
                {
                    var page = new TabPage(tab.Label) { Tag = tab.Name };
                    var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = true, AutoScroll = true };
                    foreach (var group in tab.Groups)
                    {
                        var box = new GroupBox { Text = group.Label, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Height = 90 };
                        var inner = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.TopDown, MaximumSize = new Size(600, 100) };
                        foreach (var item in group.Items) { var c = MakeControl(item); if (c != null) inner.Controls.Add(c); }
                        box.Controls.Add(inner);
                        flow.Controls.Add(box);
                    }
                    page.Controls.Add(flow);
                    ribbonTabs.TabPages.Add(page);
                }
            }
        }

        void SelectTab(string id)
        {
            foreach (TabPage p in ribbonTabs.TabPages) if ((string)p.Tag == id) ribbonTabs.SelectedTab = p;
        }

        System.Windows.Forms.Control MakeControl(RibbonControl item)
        {
            switch (item)
            {
                case RibbonButton b:
                    var btn = new System.Windows.Forms.Button { Text = b.Label, AutoSize = true };
                    btn.Click += (s, e) => Run(b.PerformClick);
                    return btn;
                case RibbonCheckBox cb:
                    var chk = new System.Windows.Forms.CheckBox { Text = cb.Label, AutoSize = true, Checked = cb.Checked, AutoCheck = false };
                    chk.Click += (s, e) => { Run(cb.PerformClick); chk.Checked = cb.Checked; };
                    checkBoxSync.Add(() => chk.Checked = cb.Checked);
                    return chk;
                case RibbonSplitButton sb:
                    var panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(3), WrapContents = false };
                    var main = new System.Windows.Forms.Button { Text = sb.Label, AutoSize = true, Margin = new Padding(0) };
                    main.Click += (s, e) => Run(sb.PerformClick);
                    var arrow = new System.Windows.Forms.Button { Text = "▾", Width = 22, Margin = new Padding(0) };
                    arrow.Click += (s, e) => MenuFor(sb.Items).Show(arrow, new Point(0, arrow.Height));
                    panel.Controls.Add(main); panel.Controls.Add(arrow);
                    return panel;
                case RibbonMenu m:
                    var mb = new System.Windows.Forms.Button { Text = m.Label + " ▾", AutoSize = true };
                    mb.Click += (s, e) => MenuFor(m.Items).Show(mb, new Point(0, mb.Height));
                    return mb;
            }
            return null;
        }

        ContextMenuStrip MenuFor(IEnumerable<RibbonControl> items)
        {
            var menu = new ContextMenuStrip();
            foreach (var it in MenuItems(items)) menu.Items.Add(it);
            return menu;
        }

        IEnumerable<ToolStripItem> MenuItems(IEnumerable<RibbonControl> items)
        {
            foreach (var item in items)
            {
                switch (item)
                {
                    case RibbonButton b: yield return new ToolStripMenuItem(b.Label, null, (s, e) => Run(b.PerformClick)); break;
                    case RibbonCheckBox cb: yield return new ToolStripMenuItem(cb.Label, null, (s, e) => Run(cb.PerformClick)) { Checked = cb.Checked }; break;
                    case RibbonSplitButton sb:
                        var sbi = new ToolStripMenuItem(sb.Label, null, (s, e) => Run(sb.PerformClick));
                        sbi.DropDownItems.AddRange(MenuItems(sb.Items).ToArray());
                        yield return sbi; break;
                    case RibbonMenu m:
                        var mi = new ToolStripMenuItem(m.Label);
                        mi.DropDownItems.AddRange(MenuItems(m.Items).ToArray());
                        yield return mi; break;
                }
            }
        }

        /// <summary>Runs add-in code; an exception it lets out is shown, as Office shows an add-in's error.</summary>
        void Run(Action a)
        {
            try { a(); }
            catch (Exception ex) { MessageBox.Show(this, ex.ToString(), "Add-in error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            foreach (var s in checkBoxSync) s();
            dirty = true;
        }

        // ------------------------------------------------------------------ sheet grid

        Excel.Worksheet Sheet => app.ActiveWorkbook?.ActiveSheet as Excel.Worksheet;

        void RefreshAll()
        {
            var wb = app.ActiveWorkbook;
            Text = wb == null ? app.Caption : wb.Name + " - " + app.Caption;
            RefreshSheetTabs();
            var ws = Sheet;
            syncing = true;
            try
            {
                if (ws == null) { grid.RowCount = 0; grid.ColumnCount = 0; shownSheet = null; return; }
                var used = ws.UsedRange;
                int rows = Math.Min(5000, Math.Max(200, used.Row + used.Rows.Count + 20));
                int cols = Math.Min(200, Math.Max(30, used.Column + used.Columns.Count + 5));
                if (grid.ColumnCount != cols)
                {
                    grid.ColumnCount = cols;
                    for (int c = 0; c < cols; c++) { grid.Columns[c].HeaderText = A1.ColName(c + 1); grid.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable; }
                }
                for (int c = 0; c < cols; c++) grid.Columns[c].Width = (int)Math.Max(20, ws.ColumnWidthOf(c + 1) * 8 + 5);
                if (grid.RowCount != rows) grid.RowCount = rows;
                grid.ColumnHeadersVisible = app.ActiveWindow.DisplayHeadings;
                grid.RowHeadersVisible = app.ActiveWindow.DisplayHeadings;
                grid.CellBorderStyle = app.ActiveWindow.DisplayGridlines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
                shownSheet = ws;
                SyncSelectionToGrid(ws);
                grid.Invalidate();
                object sb = app.StatusBar;
                statusText.Text = (sb is bool ? "" : Convert.ToString(sb) + "   ") + ws.Name + "!" + (string)app.Selection.Address[0, 0];
            }
            finally { syncing = false; }
        }

        void SyncSelectionToGrid(Excel.Worksheet ws)
        {
            Excel.Range sel = ws.SelectionRange, active = ws.ActiveCellRange;
            if (active.Row - 1 < grid.RowCount && active.Column - 1 < grid.ColumnCount)
            {
                var cell = grid[active.Column - 1, active.Row - 1];
                if (grid.CurrentCell != cell) grid.CurrentCell = cell;
            }
            grid.ClearSelection();
            var f = sel.First;
            if (f.Count <= 20000)
                for (int r = f.R1; r <= Math.Min(f.R2, grid.RowCount); r++)
                    for (int c = f.C1; c <= Math.Min(f.C2, grid.ColumnCount); c++) grid[c - 1, r - 1].Selected = true;
        }

        void RefreshSheetTabs()
        {
            sheetTabs.Items.Clear();
            var wb = app.ActiveWorkbook;
            if (wb == null) return;
            foreach (Excel.Worksheet ws in wb.Worksheets)
            {
                var w = ws;
                var b = new ToolStripButton(ws.Name) { Checked = ws == Sheet, CheckOnClick = false };
                b.Click += (s, e) => Run(() => w.Activate());
                sheetTabs.Items.Add(b);
            }
            var add = new ToolStripButton("+");
            add.Click += (s, e) => Run(() => wb.Worksheets.Add(After: wb.Worksheets[wb.Worksheets.Count]));
            sheetTabs.Items.Add(add);
        }

        void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var ws = shownSheet;
            if (ws == null) return;
            e.Value = CellValue.Text(ws.Store.Get(e.RowIndex + 1, e.ColumnIndex + 1));
        }

        void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var ws = shownSheet;
            if (ws == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var color = ws.Store.GetProp(Props.InteriorColor, e.RowIndex + 1, e.ColumnIndex + 1);
            if (color != null)
            {
                int bgr = (int)Convert.ToDouble(color);
                e.CellStyle.BackColor = Color.FromArgb(bgr & 0xFF, (bgr >> 8) & 0xFF, (bgr >> 16) & 0xFF);
            }
            if (ws.Store.GetProp(Props.Comment, e.RowIndex + 1, e.ColumnIndex + 1) is Excel.Comment cm && app.ActiveWindow.DisplayNoteIndicator)
                grid[e.ColumnIndex, e.RowIndex].ToolTipText = cm.Text();
            if (ws.Store.Get(e.RowIndex + 1, e.ColumnIndex + 1) is double) e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        void Grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var ws = shownSheet;
            if (ws == null) return;
            string text = e.Value as string ?? Convert.ToString(e.Value);
            Run(() => ws.Cells[e.RowIndex + 1, e.ColumnIndex + 1].Value = text);
        }

        void Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (syncing || shownSheet == null || grid.SelectedCells.Count == 0) return;
            var ws = shownSheet;
            int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
            foreach (DataGridViewCell c in grid.SelectedCells)
            {
                r1 = Math.Min(r1, c.RowIndex + 1); r2 = Math.Max(r2, c.RowIndex + 1);
                c1 = Math.Min(c1, c.ColumnIndex + 1); c2 = Math.Max(c2, c.ColumnIndex + 1);
            }
            var rng = ws.get_Range(ws.Cells[r1, c1], ws.Cells[r2, c2]);
            var cur = grid.CurrentCell;
            Run(() =>
            {
                rng.Select();
                // A SelectionChange handler may have activated another sheet; the click's cell then stays as it is.
                if (cur != null && Sheet == ws && rng.First.Contains(cur.RowIndex + 1, cur.ColumnIndex + 1)) ws.Cells[cur.RowIndex + 1, cur.ColumnIndex + 1].Activate();
            });
        }

        void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            var ws = shownSheet;
            if (ws == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            bool cancel = false;
            Run(() => ws.RaiseBeforeDoubleClick(ws.Cells[e.RowIndex + 1, e.ColumnIndex + 1], ref cancel));
            if (!cancel && shownSheet == ws && grid.CurrentCell != null) grid.BeginEdit(true);
        }

        void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            var ws = shownSheet;
            if (ws == null) return;
            if (e.KeyCode == Keys.Delete && !grid.IsCurrentCellInEditMode) { Run(() => ((Excel.Range)ws.SelectionRange).ClearContents()); e.Handled = true; }
            else if (e.KeyCode == Keys.F2 && !grid.IsCurrentCellInEditMode) { grid.BeginEdit(false); e.Handled = true; }
        }

        // ------------------------------------------------------------------ task panes

        void RefreshPanes()
        {
            paneHost.SuspendLayout();
            foreach (System.Windows.Forms.Control c in paneHost.Controls.Cast<System.Windows.Forms.Control>().ToList())
            {
                foreach (System.Windows.Forms.Control inner in c.Controls.Cast<System.Windows.Forms.Control>().ToList()) c.Controls.Remove(inner);
                paneHost.Controls.Remove(c);
            }
            int width = 0;
            foreach (var coll in CustomTaskPaneCollection.HostInstances)
                foreach (var pane in coll.Where(p => p.Visible))
                {
                    var frame = new Panel { Dock = DockStyle.Top, Height = Math.Max(200, ClientSize.Height - 200) };
                    var title = new System.Windows.Forms.Label { Text = pane.Title, Dock = DockStyle.Top, Height = 22, BackColor = SystemColors.ControlDark };
                    var close = new System.Windows.Forms.Button { Text = "×", Dock = DockStyle.Right, Width = 24 };
                    var p = pane;
                    close.Click += (s, e) => Run(() => p.Visible = false);
                    title.Controls.Add(close);
                    pane.Control.Dock = DockStyle.Fill;
                    frame.Controls.Add(pane.Control);
                    frame.Controls.Add(title);
                    paneHost.Controls.Add(frame);
                    width = Math.Max(width, pane.Width);
                }
            paneHost.Width = width;
            paneHost.ResumeLayout();
        }

        // ------------------------------------------------------------------ InputBox

        object AskInput(string prompt, string title, object def, int type)
        {
            using (var f = new Form { Text = title, Width = 420, Height = 170, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var label = new System.Windows.Forms.Label { Text = prompt, Left = 10, Top = 10, Width = 390, Height = 36 };
                string start = def?.ToString() ?? "";
                if ((type & 8) != 0 && string.IsNullOrEmpty(start) && app.Selection != null) start = (string)app.Selection.Address[1, 1];
                var box = new System.Windows.Forms.TextBox { Left = 10, Top = 50, Width = 390, Text = start };
                var ok = new System.Windows.Forms.Button { Text = "OK", Left = 240, Top = 85, DialogResult = DialogResult.OK };
                var cancel = new System.Windows.Forms.Button { Text = "Cancel", Left = 325, Top = 85, DialogResult = DialogResult.Cancel };
                f.Controls.AddRange(new System.Windows.Forms.Control[] { label, box, ok, cancel });
                f.AcceptButton = ok; f.CancelButton = cancel;
                return f.ShowDialog(this) == DialogResult.OK ? (object)box.Text : false;
            }
        }
    }
}
