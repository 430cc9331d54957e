// Temporary placeholders for names that other developers are writing at the same time; each is
// deleted when the real one arrives. The lead removes this file.
using System.Windows.Forms;

namespace TELVORIX
{
    public class vopKosten : Form
    {
        public static int kRechnung;
        public static bool kosten;
        public vopKosten(MainForm.Actions action) { }
    }
}

namespace TELVORIX
{
    public class sichereZahlartWaehlen : Form
    {
        public bool doWorkFlow;
    }

    public static partial class debitConnect
    {
        public static void insertBoniAuftrag(string kBestellung, bool a, bool b, bool c) { }
    }
}
