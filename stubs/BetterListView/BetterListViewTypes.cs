// Stand-in replacement for the commercial ComponentOwl BetterListView control, written from its
// callers in this project (001_PriveRel, 002_TELVORIX). This file: the small value types, enums,
// event arguments and comparers the callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
    public enum BetterListViewGridLines
    {
        None,
        Grid
    }

    public enum BetterListViewHeaderStyle
    {
        None,
        Nonclickable,
        Clickable,
        /// <summary>Clicking a column header sorts the items by that column (see ItemComparer).</summary>
        Sortable
    }

    public enum BetterListViewHideSelectionMode
    {
        Hide,
        KeepSelection
    }

    public enum BetterListViewColumnHeaderAutoResizeStyle
    {
        None,
        HeaderSize,
        ColumnContent
    }

    /// <summary>Where an item tool tip appears, relative to the item's row.</summary>
    public enum BetterListViewToolTipLocation
    {
        MousePointer,
        ClosestCorner,
        North,
        NorthEast,
        TopCenter,
        RightCenter,
        Bottom,
        BottomCenter,
        BottomRight,
        LowerLeft
    }

    /// <summary>The text shown in place of the items when the list is empty.</summary>
    public class BetterListViewEmptyText
    {
        public BetterListViewEmptyText()
        {
            Text = "";
            Color = SystemColors.GrayText;
        }

        public BetterListViewEmptyText(string text, Font font, Color color)
        {
            Text = text ?? "";
            Font = font;
            Color = color;
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public Color Color { get; set; }

        public static implicit operator BetterListViewEmptyText(string text)
        {
            return new BetterListViewEmptyText { Text = text ?? "" };
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class BetterListViewToolTipInfo
    {
        public BetterListViewToolTipInfo()
        {
            Text = "";
            Location = BetterListViewToolTipLocation.MousePointer;
        }

        public string Text { get; set; }
        public BetterListViewToolTipLocation Location { get; set; }
        public bool ToolTipIsBalloon { get; set; }
    }

    public class BetterListViewItemBounds
    {
        public BetterListViewItemBounds(Rectangle boundsOuterExtended)
        {
            BoundsOuterExtended = boundsOuterExtended;
        }

        /// <summary>The whole row of the item, in client coordinates of the list.</summary>
        public Rectangle BoundsOuterExtended { get; private set; }
    }

    public class BetterListViewDrawBackgroundEventArgs : EventArgs
    {
        public BetterListViewDrawBackgroundEventArgs(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }
    }

    public class BetterListViewItemExpandEventArgs : EventArgs
    {
        public BetterListViewItemExpandEventArgs(BetterListViewItem item)
        {
            Item = item;
        }

        public BetterListViewItem Item { get; private set; }
    }

    public class BetterListViewItemCollapseEventArgs : EventArgs
    {
        public BetterListViewItemCollapseEventArgs(BetterListViewItem item)
        {
            Item = item;
        }

        public BetterListViewItem Item { get; private set; }
    }

    public class BetterListViewItemMouseHoverEventArgs : EventArgs
    {
        public BetterListViewItemMouseHoverEventArgs(BetterListViewItem item)
        {
            Item = item;
        }

        public BetterListViewItem Item { get; private set; }
    }

    /// <summary>
    /// Compares two items by the column the list sorts by. The list sets ColumnIndex and Order
    /// before it sorts.
    /// </summary>
    public abstract class BetterListViewItemComparer : IComparer<BetterListViewItem>
    {
        public int ColumnIndex { get; set; }
        public SortOrder Order { get; set; } = SortOrder.Ascending;

        public int Compare(BetterListViewItem x, BetterListViewItem y)
        {
            int result = CompareValues(CellText(x), CellText(y));
            return Order == SortOrder.Descending ? -result : result;
        }

        protected abstract int CompareValues(string a, string b);

        private string CellText(BetterListViewItem item)
        {
            if (item == null || ColumnIndex < 0 || ColumnIndex >= item.SubItems.Count)
            {
                return "";
            }
            return item.SubItems[ColumnIndex].Text ?? "";
        }
    }

    /// <summary>
    /// Natural order: runs of digits compare by their number ("R2" before "R10"), the rest
    /// compares as text, ignoring case.
    /// </summary>
    public class BetterListViewNaturalItemComparer : BetterListViewItemComparer
    {
        protected override int CompareValues(string a, string b)
        {
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int startA = i, startB = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    string numA = a.Substring(startA, i - startA).TrimStart('0');
                    string numB = b.Substring(startB, j - startB).TrimStart('0');
                    if (numA.Length != numB.Length)
                    {
                        return numA.Length < numB.Length ? -1 : 1;
                    }
                    int byDigits = string.CompareOrdinal(numA, numB);
                    if (byDigits != 0)
                    {
                        return byDigits;
                    }
                }
                else
                {
                    int byChar = string.Compare(a, i, b, j, 1, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
                    if (byChar != 0)
                    {
                        return byChar;
                    }
                    i++;
                    j++;
                }
            }
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
