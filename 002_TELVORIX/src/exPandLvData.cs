namespace TELVORIX
{
    /// <summary>
    /// Holds the expand state of one customer row; plain fields, no checks.
    /// </summary>
    public class exPandLvData
    {
        #region ============= Variables =============
        #region public
        public bool expand;
        public int lVindex;
        public string orderhash;
        public string cKundenNr;
        #endregion
        #endregion
    }
}
