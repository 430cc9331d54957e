namespace PriveRel
{
    /// <summary>
    /// One line of an order (or its dunning fee): gross amount, name, quantity.
    /// </summary>
    public class artikel
    {
        public string cBetrag;
        public string cName;
        public string nAnzahl;
    }
}
