namespace TELVORIX
{
    /// <summary>
    /// One sortable column of the main list: the header text and the SQL column it sorts by.
    /// </summary>
    public class sqlSorter
    {
        public string colName;
        public string tblName;
    }
}
