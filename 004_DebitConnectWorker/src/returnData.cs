/*
 * Pairs an XML string with a writeData flag in one object.
 */
using System.Windows.Forms;

public class returnData
{
    /// <summary>
    /// Starts as null until a caller assigns it.
    /// </summary>
    public string xml;
    /// <summary>
    /// Defaults to false when the object is created.
    /// </summary>
    public bool writeData;
}
