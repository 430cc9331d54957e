using System;

namespace DebitConnectWorker
{
    /// <summary>
    /// The figures of one interval run for the report mail.
    /// </summary>
    public class workerStatus
    {
        public class zaehler
        {
            public int vorschlagcount;
            public int count;
            public int fehlercount;
            public int blackList;
            public double gsbetrag;
            public double gesamtVerbucht;
        }

        public zaehler Zahlungsabgleich = new zaehler();
        public zaehler zahlungserinnerung = new zaehler();
        public zaehler mahnungen = new zaehler();
        public zaehler inkasso = new zaehler();

        /// <summary>
        /// When the run started; the report lists the protocol from then on.
        /// </summary>
        public string startIntervall = DateTime.Now.ToString(Common.Constants.DefaultCultureInfo);
        public string endIntervall = "";
    }
}
