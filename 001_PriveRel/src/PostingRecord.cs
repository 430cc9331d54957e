/*
 * Plain data record with public fields only, no methods or checks.
 */
namespace PriveRel
{
    public class PostingRecord 
    {

        public int kBuchung;
        public int TurnoverKey;
        public int kZahlung;
        public int nichtVerbuchen = 0;
        public int nVerbucht = 0;
        /// <summary>
        /// Value kept as text, starting as "0" rather than null.
        /// </summary>
        public string fWert = "0";


    }
}
