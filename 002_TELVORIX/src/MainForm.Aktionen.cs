/*
 * Declares two int-backed enums inside the main form. Actions names the entries of the form's
 * tree, and the private PluginHooks lists nine hook points.
 */
using System.Windows.Forms;
using System.Drawing.Printing;
using Common;
using System.Security.AccessControl;
using DebitConnectCore;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using System.Net.Http;

namespace TELVORIX
{
    public partial class MainForm : Form
    {

        /// <summary>
        /// Start shares 0 with Empty, so there are 18 distinct values, 0 to 17. Inserting or
        /// reordering members shifts every later number.
        /// </summary>
        public enum Actions : int
        {
            Empty,
            /// <summary>
            /// Nothing picked in the tree yet (the same value as Empty).
            /// </summary>
            Start = Empty,
            /// <summary>
            /// Firma gets 1 because implicit numbering continues from the member before it, which
            /// is Start at 0.
            /// </summary>
            Firma,
            RechnungDruck,
            ZahlungsErinnerungMain,
            InkassoMain,
            MahnungMain,
            ZahlungsErinnerungVor,
            ZahlungsErinnerungBear,
            ZahlungsErinnerungEr,
            MahnungVor,
            MahnungBear,
            MahnungErl,
            InkassoVor,
            InkassoBear,
            InkassoErl,
            Papierkorb,
            BoniList,
            Uneinbringlich
        }

        /// <summary>
        /// Nine hooks, numbered 0 to 8 in three groups of three.
        /// </summary>
        private enum PluginHooks : int
        {
            ZeVorschlag,
            ZeBearbeitung,
            ZeVersand,
            MaVorschlag,
            MaBearbeitung,
            MaErledigt,
            InVorschlag,
            InBearbeitung,
            InErledigt
        }
    }
}
