using System;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The hand-over assistant as MainForm opens it for payment reminders, dunning and collection:
    /// the upload form (mainUploadFormDLL) for the invoices in inputItems, sent as aktion. Its
    /// static aktion and inputItems are the upload form's; on opening it sets the rest of the upload
    /// form's state from them and from the session: the number of invoices, the mandant, and whether
    /// the ERP gets the reminder as a dunning level (the company's setting mahnSpeichern).
    /// </summary>
    public class uploadThreadForm : mainUploadFormDLL
    {
        protected override void OnLoad(EventArgs e)
        {
            syncErg = inputItems == null ? 0 : inputItems.Count;
            mandID = userClass.mandID;
            updateMahnstufe = userClass.mahnSpeichern == "True";
            base.OnLoad(e);
        }
    }
}
