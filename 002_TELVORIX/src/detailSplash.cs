using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// The wait notice shown modally while the main window's worker fetches a case file or the
    /// statistics; the worker's completion closes it.
    /// </summary>
    public partial class detailSplash : Form
    {
        public detailSplash()
        {
            InitializeComponent();
        }
    }
}
