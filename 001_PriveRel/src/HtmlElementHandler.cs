/*
 * Gathers the iText elements that XMLWorker emits while parsing HTML into one growing list. Add
 * unwraps each WritableElement and drops every other kind of writable, and GetElements hands back
 * that same live list.
 */
using iTextSharp.tool.xml;
using iTextSharp.tool.xml.pipeline;
using iTextSharp.text;

namespace PriveRel
{
    public class HtmlElementHandler : IElementHandler
    {
        public HtmlElementHandler()
        {
            Elements = new ElementList();
        }

        public ElementList Elements { get; set; }

        public void Add(IWritable w)
        {
            if (w is WritableElement)
            {
                foreach (IElement e in ((WritableElement)w).Elements())
                {
                    Elements.Add(e);
                }
            }
        }

        public ElementList GetElements()
        {
            return Elements;
        }
    }
}
