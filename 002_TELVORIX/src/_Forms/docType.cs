namespace TELVORIX._Forms
{
    /// <summary>
    /// A PDF attached to a follow-up (dbo.vopWVLDocuments), or one picked for a new follow-up and
    /// not yet stored (then without kDocument and kWVL).
    /// </summary>
    public class docType
    {
        public byte[] baseFile;
        public string kDocument;
        public string kWVL;
        public string name;
    }
}
