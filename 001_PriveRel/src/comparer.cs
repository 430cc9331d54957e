using System.Collections.Generic;

namespace PriveRel
{
    /// <summary>
    /// The open orders the transactions are compared with.
    /// </summary>
    public class comparer
    {
        public List<bestellungen> bestellung;
        public List<bestellungen> bestellungBack;
    }
}
