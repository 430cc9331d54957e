namespace TELVORIX
{
    /// <summary>
    /// A credit report kept for an order: its kind (art, 2 = cached business score) and its id
    /// at the gateway.
    /// </summary>
    public class velvenex_auskunftClass
    {
        public string art;
        public string id;
    }
}
