// Stand-in replacement for the commercial ComponentOwl BetterListView control, written from its
// callers in this project (001_PriveRel, 002_TELVORIX). This file: the list control, a WinForms
// ListView in details view that shows the items, their child items and groups.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
    public class BetterListView : ListView, ISupportInitialize
    {
        private const int WM_PAINT = 0x000F;

        private readonly BetterListViewItemCollection _items;
        private readonly BetterListViewGroupCollection _groups;
        private readonly BetterListViewSelectedItemCollection _selectedItems;
        // Takes the items without a group when ShowDefaultGroupHeader is off (its header is empty).
        private readonly ListViewGroup _headerlessGroup = new ListViewGroup("");

        private BetterListViewEmptyText _emptyText = new BetterListViewEmptyText();
        private BetterListViewGridLines _gridLines = BetterListViewGridLines.None;
        private BetterListViewHeaderStyle _headerStyle = BetterListViewHeaderStyle.Clickable;
        private BetterListViewHideSelectionMode _hideSelectionMode = BetterListViewHideSelectionMode.Hide;
        private BetterListViewItemComparer _itemComparer = new BetterListViewNaturalItemComparer();
        private bool _showDefaultGroupHeader = true;
        private Color _colorGridLines = SystemColors.Control;

        private int _sortColumn = -1;
        private SortOrder _sortOrder = SortOrder.Ascending;
        private int _sortSuspended;
        private int _updateCount;
        private bool _rowsDirty;
        // The ListView's own BeginUpdate does not nest (under Mono), so holds are counted here.
        private int _baseHolds;
        private bool _heldUntilIdle;

        private readonly ToolTip _toolTip = new ToolTip();
        private readonly Timer _hoverTimer = new Timer();
        private BetterListViewItem _hoverItem;
        private Point _hoverPoint;

        // Under Mono the ListView draws its rows on a child control; the extra drawing goes there.
        private readonly Control _monoItemArea;
        private readonly Control _monoHeader;
        private readonly Control _monoVScroll;
        private readonly Control _monoHScroll;

        public BetterListView()
        {
            _items = new BetterListViewItemCollection(this);
            _groups = new BetterListViewGroupCollection(this);
            _selectedItems = new BetterListViewSelectedItemCollection(this);

            View = View.Details;
            FullRowSelect = true;
            base.ShowGroups = false;
            base.GridLines = false;
            base.HideSelection = true;

            _monoItemArea = MonoPart("item_control");
            _monoHeader = MonoPart("header_control");
            _monoVScroll = MonoPart("v_scroll");
            _monoHScroll = MonoPart("h_scroll");
            if (_monoItemArea != null)
            {
                _monoItemArea.Paint += (sender, e) => PaintExtras(e.Graphics);
                _monoItemArea.WindowTarget = new MonoItemAreaTarget(this, _monoItemArea.WindowTarget);
            }

            _hoverTimer.Interval = SystemInformation.MouseHoverTime;
            _hoverTimer.Tick += HoverTimerTick;
        }

        #region Events

        /// <summary>Raised when the list paints, after the rows, so callers can draw into the empty area.</summary>
        public event EventHandler<BetterListViewDrawBackgroundEventArgs> DrawBackground;

        /// <summary>Raised after an item in the list was expanded (its child items show).</summary>
        public event EventHandler<BetterListViewItemExpandEventArgs> ItemExpand;

        /// <summary>Raised after an item in the list was collapsed (its child items are hidden).</summary>
        public event EventHandler<BetterListViewItemCollapseEventArgs> ItemCollapse;

        /// <summary>Raised when the mouse rests on an item.</summary>
        public new event EventHandler<BetterListViewItemMouseHoverEventArgs> ItemMouseHover;

        #endregion

        #region Properties

        /// <summary>The top-level items; child items are in each item's ChildItems.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BetterListViewItemCollection Items
        {
            get { return _items; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BetterListViewSelectedItemCollection SelectedItems
        {
            get
            {
                FlushRows();
                return _selectedItems;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BetterListViewGroupCollection Groups
        {
            get { return _groups; }
        }

        /// <summary>The images for the items' ImageIndex.</summary>
        public ImageList ImageList
        {
            get { return SmallImageList; }
            set { SmallImageList = value; }
        }

        /// <summary>Shown in the list area while the list has no items.</summary>
        public BetterListViewEmptyText EmptyText
        {
            get { return _emptyText; }
            set
            {
                _emptyText = value ?? new BetterListViewEmptyText();
                InvalidateItemArea();
            }
        }

        public new BetterListViewGridLines GridLines
        {
            get { return _gridLines; }
            set
            {
                _gridLines = value;
                // Under Mono the grid is drawn here (row lines only), so the empty area stays free for DrawBackground.
                base.GridLines = value == BetterListViewGridLines.Grid && _monoItemArea == null;
                InvalidateItemArea();
            }
        }

        public Color ColorGridLines
        {
            get { return _colorGridLines; }
            set
            {
                _colorGridLines = value;
                InvalidateItemArea();
            }
        }

        public new BetterListViewHeaderStyle HeaderStyle
        {
            get { return _headerStyle; }
            set
            {
                _headerStyle = value;
                switch (value)
                {
                    case BetterListViewHeaderStyle.None:
                        base.HeaderStyle = ColumnHeaderStyle.None;
                        break;
                    case BetterListViewHeaderStyle.Nonclickable:
                        base.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                        break;
                    default:
                        base.HeaderStyle = ColumnHeaderStyle.Clickable;
                        break;
                }
            }
        }

        public BetterListViewHideSelectionMode HideSelectionMode
        {
            get { return _hideSelectionMode; }
            set
            {
                _hideSelectionMode = value;
                HideSelection = value == BetterListViewHideSelectionMode.Hide;
            }
        }

        /// <summary>Whether the items without a group show under a group header of their own.</summary>
        public bool ShowDefaultGroupHeader
        {
            get { return _showDefaultGroupHeader; }
            set
            {
                _showDefaultGroupHeader = value;
                RefreshRows();
            }
        }

        /// <summary>
        /// Orders the items when the list sorts. A click on a column header (HeaderStyle Sortable)
        /// sorts by that column; from then on the list sorts again when the comparer is set, items
        /// are added or ResumeSort is called.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BetterListViewItemComparer ItemComparer
        {
            get { return _itemComparer; }
            set
            {
                _itemComparer = value;
                if (SortItems()) RefreshRows();
            }
        }

        /// <summary>The area the rows are drawn in: the client area without the column header and scroll bars.</summary>
        [Browsable(false)]
        public Rectangle ClientRectangleInner
        {
            get
            {
                Rectangle r = ClientRectangle;
                int header = 0;
                if (_monoHeader != null)
                {
                    header = _monoHeader.Visible ? _monoHeader.Height : 0;
                }
                else if (base.HeaderStyle != ColumnHeaderStyle.None)
                {
                    header = Font.Height + 8;
                }
                int right = _monoVScroll != null && _monoVScroll.Visible ? _monoVScroll.Width : 0;
                int bottom = _monoHScroll != null && _monoHScroll.Visible ? _monoHScroll.Height : 0;
                return new Rectangle(r.Left, r.Top + header, Math.Max(0, r.Width - right), Math.Max(0, r.Height - header - bottom));
            }
        }

        /// <summary>The item whose row is lowest in the list, or null when no row shows.</summary>
        [Browsable(false)]
        public BetterListViewItem BottomItem
        {
            get
            {
                FlushRows();
                ListViewItem bottom = null;
                int bottomY = int.MinValue;
                foreach (ListViewItem row in base.Items)
                {
                    int y = row.Bounds.Bottom;
                    if (y > bottomY)
                    {
                        bottomY = y;
                        bottom = row;
                    }
                }
                return bottom == null ? null : (BetterListViewItem)bottom.Tag;
            }
        }

        internal ListView.SelectedListViewItemCollection BaseSelectedItems
        {
            get { return base.SelectedItems; }
        }

        #endregion

        #region Methods

        /// <summary>The bounds of an item's row; BoundsOuterExtended spans to the next row.</summary>
        public BetterListViewItemBounds GetItemBounds(BetterListViewItem item)
        {
            FlushRows();
            if (item == null || item.Row.ListView != this)
            {
                return new BetterListViewItemBounds(Rectangle.Empty);
            }
            Rectangle bounds = item.Row.Bounds;
            // Rows can be spaced wider than they are high (Mono does so in groups): extend to the step.
            int step = RowStep();
            if (step > bounds.Height) bounds.Height = step;
            return new BetterListViewItemBounds(bounds);
        }

        /// <summary>The smallest distance between the tops of two shown rows, or 0 with fewer than two rows.</summary>
        private int RowStep()
        {
            var tops = base.Items.Cast<ListViewItem>().Select(row => row.Bounds.Top).Distinct().OrderBy(top => top).ToList();
            int step = 0;
            for (int i = 1; i < tops.Count; i++)
            {
                int distance = tops[i] - tops[i - 1];
                if (step == 0 || distance < step) step = distance;
            }
            return step;
        }

        /// <summary>Holds back showing changes until the matching EndUpdate (calls may nest).</summary>
        public new void BeginUpdate()
        {
            if (_updateCount++ == 0) HoldBase();
        }

        public new void EndUpdate()
        {
            if (_updateCount == 0) return;
            if (--_updateCount > 0) return;
            FlushRows();
            ReleaseBase();
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        /// <summary>Removes all items and columns.</summary>
        public new void Clear()
        {
            BeginUpdate();
            _items.Clear();
            Columns.Clear();
            EndUpdate();
        }

        public void SuspendSort()
        {
            _sortSuspended++;
        }

        public void ResumeSort()
        {
            if (_sortSuspended > 0) _sortSuspended--;
            if (SortItems()) RefreshRows();
        }

        public void AutoResizeColumns(BetterListViewColumnHeaderAutoResizeStyle style)
        {
            for (int i = 0; i < Columns.Count; i++) AutoResizeColumn(i, style);
        }

        public void AutoResizeColumn(int columnIndex, BetterListViewColumnHeaderAutoResizeStyle style)
        {
            if (columnIndex < 0 || columnIndex >= Columns.Count) return;
            if (style == BetterListViewColumnHeaderAutoResizeStyle.HeaderSize)
            {
                base.AutoResizeColumn(columnIndex, ColumnHeaderAutoResizeStyle.HeaderSize);
            }
            else if (style == BetterListViewColumnHeaderAutoResizeStyle.ColumnContent)
            {
                base.AutoResizeColumn(columnIndex, ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            ClampColumnWidths();
        }

        #endregion

        #region Rows

        /// <summary>Shows the current items again (at once, or at EndUpdate).</summary>
        internal void RefreshRows()
        {
            _rowsDirty = true;
            if (_updateCount == 0) FlushRows();
        }

        internal void FlushRows()
        {
            if (!_rowsDirty) return;
            _rowsDirty = false;

            var selected = new HashSet<ListViewItem>(base.SelectedItems.Cast<ListViewItem>());
            ListViewItem focused = FocusedItem;
            var rows = new List<ListViewItem>();
            foreach (BetterListViewItem item in _items) CollectRows(item, rows);

            HoldBase();
            try
            {
                base.Items.Clear();
                base.Groups.Clear();
                if (!_showDefaultGroupHeader && _groups.Count > 0) base.Groups.Add(_headerlessGroup);
                foreach (BetterListViewGroup group in _groups) base.Groups.Add(group.ViewGroup);

                foreach (ListViewItem row in rows)
                {
                    row.Selected = false;
                    row.Group = ViewGroupOf((BetterListViewItem)row.Tag);
                }
                // One Add per row: Mono's AddRange lays the whole list out on every call.
                foreach (ListViewItem row in rows) base.Items.Add(row);
                foreach (ListViewItem row in rows)
                {
                    if (selected.Contains(row)) row.Selected = true;
                }
                if (focused != null && focused.ListView == this) focused.Focused = true;
            }
            finally
            {
                ReleaseBase();
            }
            ClampColumnWidths();
            InvalidateItemArea();
        }

        private static void CollectRows(BetterListViewItem item, List<ListViewItem> rows)
        {
            item.UpdateRowText();
            rows.Add(item.Row);
            if (!item.IsExpanded) return;
            foreach (BetterListViewItem child in item.ChildItems) CollectRows(child, rows);
        }

        private ListViewGroup ViewGroupOf(BetterListViewItem item)
        {
            BetterListViewGroup group = item.EffectiveGroup;
            if (group != null && group.ListView == this) return group.ViewGroup;
            return !_showDefaultGroupHeader && _groups.Count > 0 ? _headerlessGroup : null;
        }

        private void HoldBase()
        {
            if (_baseHolds++ == 0) base.BeginUpdate();
        }

        private void ReleaseBase()
        {
            if (_baseHolds > 0 && --_baseHolds == 0) base.EndUpdate();
        }

        /// <summary>
        /// Lets changes made one by one in a caller's loop be laid out once, when the loop is done,
        /// or earlier when Mono's row control gets a message queued before that (see MonoItemAreaTarget).
        /// </summary>
        private void HoldLayoutUntilIdle()
        {
            if (_heldUntilIdle || !IsHandleCreated) return;
            _heldUntilIdle = true;
            HoldBase();
            BeginInvoke(new Action(EndIdleHold));
        }

        private void EndIdleHold()
        {
            if (!_heldUntilIdle) return;
            _heldUntilIdle = false;
            ReleaseBase();
        }

        /// <summary>
        /// Moves a shown item's row, and the rows of its shown children, to its group. Each such
        /// move lays the whole list out again, so the layout waits until the caller's loop is done.
        /// </summary>
        internal void ApplyGroup(BetterListViewItem item)
        {
            if (_rowsDirty || item.Row.ListView != this) return;
            if (!IsHandleCreated)
            {
                _rowsDirty = true;
                return;
            }
            HoldLayoutUntilIdle();
            ListViewGroup viewGroup = ViewGroupOf(item);
            if (item.Row.Group != viewGroup) item.Row.Group = viewGroup;
            if (!item.IsExpanded) return;
            foreach (BetterListViewItem child in item.ChildItems) ApplyGroup(child);
        }

        /// <param name="appended">The items added at the end of the collection, or null for any other change.</param>
        internal void OnItemsChanged(BetterListViewItemCollection source, IList<BetterListViewItem> appended)
        {
            BetterListViewItem parent = source.ParentItem;
            if (parent != null && !(parent.IsExpanded && parent.Row.ListView == this))
            {
                return; // the child rows do not show
            }
            bool sorted = appended != null && SortItems();
            if (appended != null && !sorted && !_rowsDirty && _updateCount == 0 && parent == null)
            {
                // Only new rows at the end: add them without showing all rows again.
                var rows = new List<ListViewItem>();
                foreach (BetterListViewItem item in appended) CollectRows(item, rows);
                HoldLayoutUntilIdle();
                HoldBase();
                try
                {
                    foreach (ListViewItem row in rows)
                    {
                        row.Selected = false;
                        row.Group = ViewGroupOf((BetterListViewItem)row.Tag);
                    }
                    foreach (ListViewItem row in rows) base.Items.Add(row);
                }
                finally
                {
                    ReleaseBase();
                }
                InvalidateItemArea();
                return;
            }
            RefreshRows();
        }

        internal void OnItemExpandedChanged(BetterListViewItem item)
        {
            RefreshRows();
            if (item.IsExpanded)
            {
                ItemExpand?.Invoke(this, new BetterListViewItemExpandEventArgs(item));
            }
            else
            {
                ItemCollapse?.Invoke(this, new BetterListViewItemCollapseEventArgs(item));
            }
        }

        /// <summary>Sorts the items when a sort column is set and sorting is not suspended; true if it did.</summary>
        private bool SortItems()
        {
            if (_sortSuspended > 0 || _itemComparer == null || _sortColumn < 0) return false;
            _itemComparer.ColumnIndex = _sortColumn;
            _itemComparer.Order = _sortOrder;
            _items.SortBy(_itemComparer);
            return true;
        }

        private void ClampColumnWidths()
        {
            foreach (ColumnHeader column in Columns)
            {
                var header = column as BetterListViewColumnHeader;
                if (header == null) continue;
                int width = header.ClampWidth(header.Width);
                if (width != header.Width) header.Width = width;
            }
        }

        #endregion

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_updateCount == 0) FlushRows();
        }

        #region Input

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            if (_headerStyle != BetterListViewHeaderStyle.Sortable) return;
            if (_sortColumn == e.Column)
            {
                _sortOrder = _sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                _sortColumn = e.Column;
                _sortOrder = SortOrder.Ascending;
            }
            if (SortItems()) RefreshRows();
        }

        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            base.OnColumnWidthChanging(e);
            var header = e.ColumnIndex >= 0 && e.ColumnIndex < Columns.Count ? Columns[e.ColumnIndex] as BetterListViewColumnHeader : null;
            if (header != null) e.NewWidth = header.ClampWidth(e.NewWidth);
        }

        /// <summary>A click on the [+]/[-] in front of an item opens or closes its child items.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListViewItem row = GetItemAt(e.X, e.Y);
                var item = row == null ? null : row.Tag as BetterListViewItem;
                if (item != null && item.ChildItems.Count > 0)
                {
                    Rectangle label = row.GetBounds(ItemBoundsPortion.Label);
                    int indent = TextRenderer.MeasureText(item.RowTextPrefix().TrimEnd(), Font).Width;
                    if (e.X >= label.Left && e.X <= label.Left + indent + 4)
                    {
                        item.IsExpanded = !item.IsExpanded;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>Right or + opens the focused item's child items, Left or - closes them.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var item = FocusedItem == null ? null : FocusedItem.Tag as BetterListViewItem;
            if (item != null && item.ChildItems.Count > 0)
            {
                if ((e.KeyCode == Keys.Right || e.KeyCode == Keys.Add) && !item.IsExpanded)
                {
                    item.IsExpanded = true;
                    e.Handled = true;
                }
                else if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Subtract) && item.IsExpanded)
                {
                    item.IsExpanded = false;
                    e.Handled = true;
                }
            }
            if (!e.Handled) base.OnKeyDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ListViewItem row = GetItemAt(e.X, e.Y);
            var item = row == null ? null : row.Tag as BetterListViewItem;
            _hoverPoint = e.Location;
            if (item == _hoverItem) return;
            _toolTip.Hide(this);
            _hoverItem = item;
            _hoverTimer.Stop();
            if (item != null) _hoverTimer.Start();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hoverTimer.Stop();
            _hoverItem = null;
            _toolTip.Hide(this);
        }

        /// <summary>The mouse rested on an item: raise ItemMouseHover and show the item's tool tip.</summary>
        private void HoverTimerTick(object sender, EventArgs e)
        {
            _hoverTimer.Stop();
            BetterListViewItem item = _hoverItem;
            if (item == null || item.Row.ListView != this) return;
            ItemMouseHover?.Invoke(this, new BetterListViewItemMouseHoverEventArgs(item));

            BetterListViewToolTipInfo info = item.ToolTips.FirstOrDefault(t => !string.IsNullOrEmpty(t.Text));
            if (info == null) return;
            _toolTip.IsBalloon = info.ToolTipIsBalloon;
            _toolTip.Show(info.Text, this, ToolTipPoint(item.Row.Bounds, info.Location), 10000);
        }

        private Point ToolTipPoint(Rectangle row, BetterListViewToolTipLocation location)
        {
            int centerX = row.Left + Math.Min(row.Width, ClientSize.Width) / 2;
            int right = Math.Min(row.Right, ClientSize.Width) - 1;
            switch (location)
            {
                case BetterListViewToolTipLocation.North:
                case BetterListViewToolTipLocation.TopCenter:
                    return new Point(centerX, row.Top);
                case BetterListViewToolTipLocation.NorthEast:
                    return new Point(right, row.Top);
                case BetterListViewToolTipLocation.RightCenter:
                    return new Point(right, row.Top + row.Height / 2);
                case BetterListViewToolTipLocation.Bottom:
                case BetterListViewToolTipLocation.BottomCenter:
                    return new Point(centerX, row.Bottom);
                case BetterListViewToolTipLocation.BottomRight:
                    return new Point(right, row.Bottom);
                case BetterListViewToolTipLocation.LowerLeft:
                    return new Point(row.Left, row.Bottom);
                case BetterListViewToolTipLocation.ClosestCorner:
                    return new Point(_hoverPoint.X < centerX ? row.Left : right, _hoverPoint.Y < row.Top + row.Height / 2 ? row.Top : row.Bottom);
                default:
                    return new Point(_hoverPoint.X + 12, _hoverPoint.Y + 16);
            }
        }

        #endregion

        #region Drawing

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Without Mono's row control the extras are drawn over the native list after it painted.
            if (m.Msg == WM_PAINT && _monoItemArea == null && IsHandleCreated)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    PaintExtras(graphics);
                }
            }
        }

        /// <summary>Grid lines around the rows (under Mono), DrawBackground, EmptyText.</summary>
        private void PaintExtras(Graphics graphics)
        {
            if (_gridLines == BetterListViewGridLines.Grid && _monoItemArea != null)
            {
                DrawRowGridLines(graphics);
            }

            DrawBackground?.Invoke(this, new BetterListViewDrawBackgroundEventArgs(graphics));

            if (_items.Count == 0 && !string.IsNullOrEmpty(_emptyText.Text))
            {
                Rectangle inner = ClientRectangleInner;
                var textArea = new Rectangle(inner.Left + 4, inner.Top + 8, Math.Max(0, inner.Width - 8), Math.Max(0, inner.Height - 8));
                TextRenderer.DrawText(graphics, _emptyText.Text, _emptyText.Font ?? Font, textArea, _emptyText.Color,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak);
            }
        }

        private void DrawRowGridLines(Graphics graphics)
        {
            Rectangle inner = ClientRectangleInner;
            using (var pen = new Pen(_colorGridLines))
            {
                foreach (ListViewItem row in base.Items)
                {
                    Rectangle bounds = row.Bounds;
                    if (bounds.Bottom < inner.Top || bounds.Top > inner.Bottom) continue;
                    graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
                    graphics.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right - 1, bounds.Bottom);
                    int x = bounds.Left;
                    foreach (ColumnHeader column in Columns)
                    {
                        x += column.Width;
                        graphics.DrawLine(pen, x - 1, bounds.Top, x - 1, bounds.Bottom);
                    }
                }
            }
        }

        private void InvalidateItemArea()
        {
            if (_monoItemArea != null) _monoItemArea.Invalidate();
            Invalidate();
        }

        private Control MonoPart(string fieldName)
        {
            FieldInfo field = typeof(ListView).GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? null : field.GetValue(this) as Control;
        }

        /// <summary>
        /// Sits in front of Mono's row control. Mono paints and hit-tests the rows from its last layout
        /// even while updating, so rows held by HoldLayoutUntilIdle are laid out first.
        /// </summary>
        private sealed class MonoItemAreaTarget : IWindowTarget
        {
            private const int WM_MOUSEFIRST = 0x0200;
            private const int WM_MOUSELAST = 0x020E;
            private readonly BetterListView _list;
            private readonly IWindowTarget _target;

            public MonoItemAreaTarget(BetterListView list, IWindowTarget target)
            {
                _list = list;
                _target = target;
            }

            public void OnHandleChange(IntPtr newHandle)
            {
                _target.OnHandleChange(newHandle);
            }

            public void OnMessage(ref Message m)
            {
                if (m.Msg == WM_PAINT || (m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST)) _list.EndIdleHold();
                _target.OnMessage(ref m);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _hoverTimer.Dispose();
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
