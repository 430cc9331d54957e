/*
 * Adds copy, print and close actions to the statistics layout that GetStatistik has already filled
 * with the company's figures and months. Copying reads the shown label texts row by row, then the
 * month list, into one tab-separated text for the clipboard. Printing first renders the window
 * into a bitmap, then lets the user pick a printer; the page handler draws a heading and that
 * bitmap scaled to the page. The bitmap is released when the form is disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// The company's statistics from the collection service, in the layout
    /// _statistiken.realisierungVOP, which the main window's GetStatistik fills; prints them,
    /// copies them to the clipboard as text, and closes.
    /// </summary>
    public class statistikForm : _statistiken.realisierungVOP
    {
        /// <summary>
        /// The company's name as the service knows it (set by GetStatistik).
        /// </summary>
        public static string cFirmaName = "";

        /// <summary>
        /// The window as captured at the last print click; dokument_PrintPage draws it, and it
        /// stays null until printing is first started.
        /// </summary>
        private Bitmap druckBild;

        public statistikForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            // These buttons belong to the inherited layout, so their Click handlers are attached
            // here.
            schliessen.Click += schliessen_Click;
            drucken.Click += drucken_Click;
            button1.Click += button1_Click;
        }

        /// <summary>
        /// The figures as text: one line per row of the layout, then the months.
        /// </summary>
        private string AlsText()
        {
            // Each inner array becomes one text line, its label texts joined by tabs in this
            // order, so the value stays between its caption and unit as on screen.
            var zeilen = new[]
            {
                new Label[] { label1, _mahnservice, label2 },
                new Label[] { mandText, _insgesamt, label24 },
                new Label[] { label4, _6kw, label3 },
                new Label[] { label5, _real, label12, label20, _realq, label16 },
                new Label[] { label6, _tzvsicher, label13, label21, _tzvq, label17 },
                new Label[] { label7, _titelsicher, label14, label22, _titelq, label18 },
                new Label[] { label8, _sicher, label15, label23, _sicherq, label19 },
                new Label[] { label9, _inbear },
                new Label[] { label10, _utzv },
                new Label[] { label11, _utitel }
            };
            var text = new StringBuilder();
            text.Append("Statistik ").Append(cFirmaName).Append("\r\n");
            text.Append(info.Text).Append("\r\n\r\n");
            foreach (var zeile in zeilen)
            {
                text.Append(string.Join("\t", zeile.Select(l => l.Text))).Append("\r\n");
            }
            text.Append(fortschritt.Text).Append("\r\n\r\n");
            // A header line of the column titles, then one line per month item holding all its
            // subitems, again tab-separated.
            text.Append(string.Join("\t", listView1.Columns.Cast<ColumnHeader>().Select(c => c.Text))).Append("\r\n");
            foreach (ListViewItem itm in listView1.Items)
            {
                text.Append(string.Join("\t", itm.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).Append("\r\n");
            }
            return text.ToString();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(AlsText());
            MessageBox.Show("Die Statistik befindet sich in ihrer Zwischenablage.", "Zwischenablage", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Prints the window as it is shown, headed by the company's name.
        /// </summary>
        private void drucken_Click(object sender, EventArgs e)
        {
            try
            {
                // The capture is taken before the print dialog is shown, and every printed page
                // draws this same image.
                druckBild = new Bitmap(ClientSize.Width, ClientSize.Height);
                DrawToBitmap(druckBild, new Rectangle(Point.Empty, ClientSize));
                using (var dokument = new PrintDocument())
                using (var dialog = new PrintDialog())
                {
                    dokument.DocumentName = "Statistik " + cFirmaName;
                    dokument.PrintPage += dokument_PrintPage;
                    dialog.Document = dokument;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        dokument.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Statistik konnte nicht gedruckt werden: " + ex.Message, "Drucken", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dokument_PrintPage(object sender, PrintPageEventArgs e)
        {
            var links = e.MarginBounds.Left;
            var oben = e.MarginBounds.Top;
            using (var schrift = new Font("Tahoma", 12, FontStyle.Bold))
            {
                e.Graphics.DrawString("Statistik " + cFirmaName, schrift, Brushes.Black, links, oben);
                // The image starts below the heading, at the font's line height plus a 10-unit
                // gap.
                oben += (int)schrift.GetHeight(e.Graphics) + 10;
            }
            // The image is fitted to the margin width but never enlarged, keeping its aspect
            // ratio. For example, an 800×600 bitmap with a 650-wide margin gives breite 650 and
            // hoehe 600*650/800 = 487, since integer division drops the .5.
            var breite = Math.Min(e.MarginBounds.Width, druckBild.Width);
            var hoehe = druckBild.Height * breite / druckBild.Width;
            e.Graphics.DrawImage(druckBild, links, oben, breite, hoehe);
        }

        private void schliessen_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The check is needed because druckBild is null when nothing was printed.
            if (disposing && druckBild != null)
            {
                druckBild.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
