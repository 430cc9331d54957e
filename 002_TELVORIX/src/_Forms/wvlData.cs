using System;

namespace TELVORIX._Forms
{
    /// <summary>
    /// One follow-up (dbo.vopWVL) as the follow-up list keeps it behind a row; kBestellung "0" is
    /// a free follow-up without an order.
    /// </summary>
    public class wvlData
    {
        public int kWVL;
        public string cTitel;
        public string cAnmerkung;
        public DateTime dWVL;
        public string cBestellNr;
        public string cRechnungsNr;
        public string kBestellung;
        public bool dErledigt;
    }
}
