namespace TELVORIX
{
    /// <summary>
    /// An entry of the invoice cache debitConnect.copyRechnung, which the list loaders empty
    /// before each load.
    /// </summary>
    public class copyClass
    {
    }
}
