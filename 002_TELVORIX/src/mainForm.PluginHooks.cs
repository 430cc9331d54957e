/*
 * Gives mainForm a private enum of nine plugin hook values, three for each of the ZE, MA and IN
 * prefixes.
 */
using System.Windows.Forms;

namespace TELVORIX
{
    public partial class mainForm : Form
    {
        #region ============= Enums =============
        private enum PluginHooks
        {
            /// <summary>
            /// Members have no explicit values, so they number 0 to 8 in declared order, and
            /// reordering them changes those numbers.
            /// </summary>
            ZE_Vorschlag,
            ZE_Bearbeitung,
            ZE_Versand,
            MA_Vorschlag,
            MA_Bearbeitung,
            MA_Erledigt,
            IN_Vorschlag,
            IN_Bearbeitung,
            IN_Erledigt,
        }
        #endregion
    }
}
