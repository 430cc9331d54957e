/*
 * Manages merged rows in mainView. It adds styled list groups, swaps the text of some subitems
 * when a row expands or collapses, and records at which list index each order hash first appeared.
 * The handlers share the column indices _colRgnr, _colOffen and _colBetrag, and skip any that
 * equal 9999. The index lookup relies on the _zusammengelegteAkten list.
 */
using System.Drawing;
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Security.Cryptography;
using ComponentOwl.BetterListView;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Creates a group with the given header and an 8.25pt Arial font, then appends it to
        /// mainView.Groups.
        /// </summary>
        private void AddmainViewGroup(string text)
        {
            BetterListViewGroup g = new BetterListViewGroup();
            g.Header = text;
            System.Drawing.Font f = new System.Drawing.Font("Arial", 8.25f);
            g.Font = f;
            mainView.Groups.Add(g);
        }
        /// <summary>
        /// On collapse, writes stored text from the row's Tag into each known column, using the
        /// subitem at the column index plus one.
        /// </summary>
        private void ZusammengelegtUnExpand(object sender, BetterListViewItemCollapseEventArgs e)
        {
            if (_colRgnr != 9999)
            {
                BetterListViewSubItem bLVIsub = e.Item.SubItems[_colRgnr + 1];
                // The Tag must be an lvItemData, or the cast throws InvalidCastException.
                lvItemData lid = (lvItemData)e.Item.Tag;
                bLVIsub.Text = lid.expandRGNR;
            }
            if (_colOffen != 9999)
            {
                BetterListViewSubItem bLVIsub = e.Item.SubItems[_colOffen + 1];
                lvItemData lid = (lvItemData)e.Item.Tag;
                bLVIsub.Text = lid.unexpandOffen;
            }
            if (_colBetrag != 9999)
            {
                BetterListViewSubItem bLVIsub = e.Item.SubItems[_colBetrag + 1];
                lvItemData lid = (lvItemData)e.Item.Tag;
                bLVIsub.Text = lid.unexpandBetrag;
            }

        }
        /// <summary>
        /// Mirrors the collapse handler but writes the expanded texts.
        /// </summary>
        private void ZusammengelegtExpand(object sender, BetterListViewItemExpandEventArgs e)
        {
            if (_colRgnr != 9999)
            {
                BetterListViewSubItem bLVIsub = e.Item.SubItems[_colRgnr + 1];
                lvItemData lid = (lvItemData)e.Item.Tag;
                bLVIsub.Text = lid.cRechnungsNr;
            }
            if (_colOffen != 9999)
            {
                BetterListViewSubItem bLVIsub = e.Item.SubItems[_colOffen + 1];
                lvItemData lid = (lvItemData)e.Item.Tag;
                bLVIsub.Text = lid.expandOffen;
            }
            if (_colBetrag != 9999)
            {
                BetterListViewSubItem bLVIsub = e.Item.SubItems[_colBetrag + 1];
                lvItemData lid = (lvItemData)e.Item.Tag;
                bLVIsub.Text = lid.expandBetrag;
            }
        }

        /// <summary>
        /// Returns the stored index for a hash already seen, else 0 after recording it. Example:
        /// hash "a" at lvindex 4 returns 0 and stores 5, so a later "a" returns 5.
        /// </summary>
        private int IstAkteZusammengelegt(string hash, int lvindex)
        {
            bool vorhanden = false;
            int ret = 0;
            // Hash "0" is neither looked up nor stored, and it yields 0.
            if (hash != "0")
            {
                // There is no break, so if duplicates exist the last match wins.
                foreach (ExPandLvData ELVD in _zusammengelegteAkten)
                {
                    if (ELVD.Orderhash == hash)
                    {
                        vorhanden = true;
                        ret = ELVD.LVindex;
                    }
                }
                if (!vorhanden)
                {
                    ExPandLvData neuezusammengelegteAkten = new ExPandLvData
                    {
                        Orderhash = hash,
                        LVindex = lvindex + 1
                    };
                    _zusammengelegteAkten.Add(neuezusammengelegteAkten);
                }
            }
            return ret;
        }
    }
}
