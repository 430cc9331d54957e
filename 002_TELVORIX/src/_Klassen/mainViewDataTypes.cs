namespace TELVORIX
{
    /// <summary>
    /// The reader ordinal of one shown column of the main list.
    /// </summary>
    public class mainViewDataTypes
    {
        public int index;
    }
}
