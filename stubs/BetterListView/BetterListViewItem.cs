// Stand-in replacement for the commercial ComponentOwl BetterListView control, written from its
// callers in this project (001_PriveRel, 002_TELVORIX). This file: items, sub-items and the item
// collections.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
    /// <summary>
    /// One item of the list. It keeps its own WinForms row (Row); the list shows the rows of its
    /// items and, under an expanded item, the rows of its child items, indented.
    /// </summary>
    public class BetterListViewItem
    {
        internal readonly ListViewItem Row;
        private string _text;
        private bool _isExpanded;
        private BetterListViewGroup _group;

        public BetterListViewItem()
            : this("", -1)
        {
        }

        public BetterListViewItem(string text)
            : this(text, -1)
        {
        }

        public BetterListViewItem(string text, int imageIndex)
        {
            _text = text ?? "";
            Row = new ListViewItem(_text, imageIndex) { Tag = this };
            SubItems = new BetterListViewSubItemCollection(this);
            ChildItems = new BetterListViewItemCollection(this);
            ToolTips = new List<BetterListViewToolTipInfo>();
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? "";
                UpdateRowText();
            }
        }

        public string Name
        {
            get { return Row.Name; }
            set { Row.Name = value; }
        }

        public object Tag { get; set; }

        public Color BackColor
        {
            get { return Row.BackColor; }
            set { Row.BackColor = value; }
        }

        public int ImageIndex
        {
            get { return Row.ImageIndex; }
            set { Row.ImageIndex = value; }
        }

        /// <summary>Sub-item 0 is the item's own text, the others follow in column order.</summary>
        public BetterListViewSubItemCollection SubItems { get; private set; }

        public BetterListViewItemCollection ChildItems { get; private set; }

        public List<BetterListViewToolTipInfo> ToolTips { get; private set; }

        /// <summary>
        /// Whether the child items show under this item. Changing it on an item in a list raises
        /// the list's ItemExpand or ItemCollapse event.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value) return;
                _isExpanded = value;
                UpdateRowText();
                BetterListView list = ListView;
                if (list != null) list.OnItemExpandedChanged(this);
            }
        }

        /// <summary>The group of the item; a child item shows in its parent's group.</summary>
        public BetterListViewGroup Group
        {
            get { return _group; }
            set
            {
                _group = value;
                BetterListView list = ListView;
                if (list != null) list.ApplyGroup(this);
            }
        }

        /// <summary>The position in the collection that holds the item (the list or the parent's children).</summary>
        public int Index
        {
            get { return OwnerCollection == null ? -1 : OwnerCollection.IndexOf(this); }
        }

        internal BetterListViewItem ParentItem
        {
            get { return OwnerCollection == null ? null : OwnerCollection.ParentItem; }
        }

        internal BetterListView ListView
        {
            get { return OwnerCollection == null ? null : OwnerCollection.ListView; }
        }

        internal BetterListViewItemCollection OwnerCollection { get; set; }

        internal int Level
        {
            get { return ParentItem == null ? 0 : ParentItem.Level + 1; }
        }

        /// <summary>The group the item's row shows in: its own, or that of its top-level parent.</summary>
        internal BetterListViewGroup EffectiveGroup
        {
            get { return ParentItem == null ? _group : ParentItem.EffectiveGroup; }
        }

        /// <summary>Scrolls the list so the item's row is visible, opening its parents first.</summary>
        public void EnsureVisible()
        {
            for (BetterListViewItem parent = ParentItem; parent != null; parent = parent.ParentItem)
            {
                parent.IsExpanded = true;
            }
            if (Row.ListView != null) Row.EnsureVisible();
        }

        /// <summary>
        /// The first column shows the item's text, indented by its level and led by [+] or [-]
        /// when it has child items.
        /// </summary>
        internal void UpdateRowText()
        {
            int level = Level;
            if (Row.IndentCount != level) Row.IndentCount = level;
            Row.Text = RowTextPrefix() + _text;
        }

        /// <summary>With images the list indents the row by image widths, without by spaces here.</summary>
        internal string RowTextPrefix()
        {
            BetterListView list = ListView;
            bool images = list != null && list.SmallImageList != null;
            string prefix = images ? "" : new string(' ', 4 * Level);
            if (ChildItems.Count > 0) prefix += _isExpanded ? "[-] " : "[+] ";
            return prefix;
        }

        public override string ToString()
        {
            return "BetterListViewItem: " + _text;
        }
    }

    public class BetterListViewSubItem
    {
        private readonly BetterListViewItem _item;
        private readonly ListViewItem.ListViewSubItem _view;

        internal BetterListViewSubItem(BetterListViewItem item, ListViewItem.ListViewSubItem view)
        {
            _item = item;
            _view = view;
        }

        public string Text
        {
            get { return _view == null ? _item.Text : _view.Text; }
            set
            {
                if (_view == null) _item.Text = value;
                else _view.Text = value ?? "";
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class BetterListViewSubItemCollection : IEnumerable<BetterListViewSubItem>
    {
        private readonly BetterListViewItem _item;
        private readonly List<BetterListViewSubItem> _list = new List<BetterListViewSubItem>();

        internal BetterListViewSubItemCollection(BetterListViewItem item)
        {
            _item = item;
            // Sub-item 0 stands for the item text (the row's first cell also carries indent and expander).
            _list.Add(new BetterListViewSubItem(item, null));
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public BetterListViewSubItem this[int index]
        {
            get { return _list[index]; }
        }

        public BetterListViewSubItem Add(string text)
        {
            var subItem = new BetterListViewSubItem(_item, _item.Row.SubItems.Add(text ?? ""));
            _list.Add(subItem);
            return subItem;
        }

        public BetterListViewSubItem Add(object value)
        {
            return Add(value == null ? "" : value.ToString());
        }

        public IEnumerator<BetterListViewSubItem> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The items of a list, or the child items of an item.</summary>
    public class BetterListViewItemCollection : Collection<BetterListViewItem>
    {
        private readonly BetterListView _list;
        private bool _adding;

        internal BetterListViewItemCollection(BetterListView list)
        {
            _list = list;
        }

        internal BetterListViewItemCollection(BetterListViewItem parentItem)
        {
            ParentItem = parentItem;
        }

        internal BetterListViewItem ParentItem { get; private set; }

        internal BetterListView ListView
        {
            get { return _list ?? (ParentItem == null ? null : ParentItem.ListView); }
        }

        public void AddRange(IEnumerable<BetterListViewItem> items)
        {
            var added = new List<BetterListViewItem>();
            _adding = true;
            try
            {
                foreach (BetterListViewItem item in items.ToList())
                {
                    if (item == null) continue;
                    Add(item);
                    added.Add(item);
                }
            }
            finally
            {
                _adding = false;
            }
            Changed(added);
        }

        protected override void InsertItem(int index, BetterListViewItem item)
        {
            if (item.OwnerCollection != null)
            {
                BetterListViewItemCollection previous = item.OwnerCollection;
                int previousIndex = previous.IndexOf(item);
                previous.RemoveItem(previousIndex);
                if (previous == this && previousIndex < index) index--;
            }
            base.InsertItem(index, item);
            item.OwnerCollection = this;
            if (_adding) return;
            Changed(index == Count - 1 ? new[] { item } : null);
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerCollection = null;
            base.RemoveItem(index);
            Changed(null);
        }

        protected override void SetItem(int index, BetterListViewItem item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            foreach (BetterListViewItem item in this) item.OwnerCollection = null;
            base.ClearItems();
            Changed(null);
        }

        /// <summary>Puts the items in the comparer's order (stable), without notifying anyone.</summary>
        internal void SortBy(IComparer<BetterListViewItem> comparer)
        {
            List<BetterListViewItem> sorted = this.OrderBy(item => item, comparer).ToList();
            Items.Clear();
            foreach (BetterListViewItem item in sorted)
            {
                Items.Add(item);
                item.ChildItems.SortBy(comparer);
            }
        }

        /// <param name="appended">The items added at the end, or null for any other change.</param>
        private void Changed(IList<BetterListViewItem> appended)
        {
            if (ParentItem != null) ParentItem.UpdateRowText();
            BetterListView list = ListView;
            if (list != null) list.OnItemsChanged(this, appended);
        }
    }

    /// <summary>The selected items, in the order of the rows; children count when their row is selected.</summary>
    public class BetterListViewSelectedItemCollection : IEnumerable<BetterListViewItem>
    {
        private readonly BetterListView _list;

        internal BetterListViewSelectedItemCollection(BetterListView list)
        {
            _list = list;
        }

        public int Count
        {
            get { return _list.BaseSelectedItems.Count; }
        }

        public BetterListViewItem this[int index]
        {
            get { return (BetterListViewItem)_list.BaseSelectedItems[index].Tag; }
        }

        public void Add(BetterListViewItem item)
        {
            if (item != null && item.Row.ListView == _list) item.Row.Selected = true;
        }

        public void Clear()
        {
            foreach (ListViewItem row in _list.BaseSelectedItems.Cast<ListViewItem>().ToList())
            {
                row.Selected = false;
            }
        }

        /// <summary>Selects exactly the given items.</summary>
        public void Set(IEnumerable<BetterListViewItem> items)
        {
            _list.BeginUpdate();
            try
            {
                Clear();
                foreach (BetterListViewItem item in items) Add(item);
            }
            finally
            {
                _list.EndUpdate();
            }
        }

        public IEnumerator<BetterListViewItem> GetEnumerator()
        {
            return _list.BaseSelectedItems.Cast<ListViewItem>().Select(row => (BetterListViewItem)row.Tag).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
