namespace TELVORIX
{
    /// <summary>
    /// One invoice handed to an upload thread.
    /// </summary>
    public class UploadData
    {
        public string kRechnung;
        public string kMandant;
        public string kFirma;
        public string mahnstopp;
        public string land;
    }

    /// <summary>
    /// The country check's answer: a dunning letter is possible (land), or a collection order
    /// was chosen instead (inkasso).
    /// </summary>
    public class validMahnservice
    {
        public bool land;
        public bool inkasso;
    }
}
