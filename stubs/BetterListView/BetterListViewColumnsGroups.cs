// Stand-in replacement for the commercial ComponentOwl BetterListView control, written from its
// callers in this project (001_PriveRel, 002_TELVORIX). This file: column headers and groups.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
    /// <summary>A column of the list; a WinForms column header with a minimum and maximum width.</summary>
    public class BetterListViewColumnHeader : ColumnHeader
    {
        /// <summary>0 means no minimum.</summary>
        public int MinimumWidth { get; set; }

        /// <summary>0 means no maximum.</summary>
        public int MaximumWidth { get; set; }

        internal int ClampWidth(int width)
        {
            if (MaximumWidth > 0 && width > MaximumWidth) width = MaximumWidth;
            if (MinimumWidth > 0 && width < MinimumWidth) width = MinimumWidth;
            return width;
        }
    }

    /// <summary>
    /// A group of items, shown as a WinForms ListView group. Items without a group, and the
    /// child rows of an item, show in their (parent's) group.
    /// </summary>
    public class BetterListViewGroup
    {
        internal readonly ListViewGroup ViewGroup = new ListViewGroup();

        public string Header
        {
            get { return ViewGroup.Header; }
            set { ViewGroup.Header = value ?? ""; }
        }

        public string Name
        {
            get { return ViewGroup.Name; }
            set { ViewGroup.Name = value; }
        }

        /// <summary>Kept for the callers; the WinForms group header has no font of its own.</summary>
        public Font Font { get; set; }

        /// <summary>
        /// Kept for the callers; the items of a group always show, because a WinForms group
        /// header cannot be clicked to open a collapsed group again.
        /// </summary>
        public bool IsExpanded { get; set; } = true;

        /// <summary>The list this group was added to, or null.</summary>
        internal BetterListView ListView { get; set; }

        public override string ToString()
        {
            return Header;
        }
    }

    /// <summary>The groups of a list, in the order they show; the list shows them again on each change.</summary>
    public class BetterListViewGroupCollection : Collection<BetterListViewGroup>
    {
        private readonly BetterListView _owner;

        internal BetterListViewGroupCollection(BetterListView owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, BetterListViewGroup item)
        {
            base.InsertItem(index, item);
            item.ListView = _owner;
            _owner.RefreshRows();
        }

        protected override void RemoveItem(int index)
        {
            BetterListViewGroup group = this[index];
            base.RemoveItem(index);
            group.ListView = null;
            _owner.RefreshRows();
        }

        protected override void SetItem(int index, BetterListViewGroup item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            foreach (BetterListViewGroup group in this) group.ListView = null;
            base.ClearItems();
            _owner.RefreshRows();
        }
    }
}
