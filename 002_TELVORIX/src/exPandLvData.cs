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

    /// <summary>
    /// A merged case file of the dunning list: the orderhash its invoices share and the list
    /// index (plus one) of its first row.
    /// </summary>
    public class ExPandLvData
    {
        public string Orderhash;
        public int LVindex;
    }
}
