namespace PriveRel
{
    /// <summary>
    /// The score of a transaction against one order.
    /// </summary>
    public class highestMatch
    {
        public int matchtype;
        public int kBestellung;
        public bool zugeOrdnet;
    }
}
