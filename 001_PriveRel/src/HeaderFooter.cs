/*
 * Page-event handler that, as iText finishes each page, draws a centred "Seite" label with the
 * current page number beneath the body area.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace PriveRel
{
    public class HeaderFooter : PdfPageEventHelper
    {
        public HeaderFooter(List<IElement> headerElements = null, List<IElement> footerElements = null)
        {
            HeaderElements = headerElements;
            FooterElements = footerElements;
        }

        private List<IElement> HeaderElements { get; }
        private List<IElement> FooterElements { get; }


        public override void OnEndPage(PdfWriter writer, Document document)
        {
            base.OnEndPage(writer, document);

            try
            {
                ColumnText ct = new ColumnText(writer.DirectContent);
                Phrase myText = new Phrase("Seite " + writer.CurrentPageNumber);
                ct.AddText(myText);
                // The column spans the full text width and sits between 100 and 40 units below the
                // bottom margin line, with leading 10. GetBottom adds its argument to the bottom
                // edge, so the negative values move the column downwards.
                ct.SetSimpleColumn(document.Left, document.GetBottom(-100), document.Right, document.GetBottom(-40), 10, Element.ALIGN_CENTER);
                ct.Go();
            }
            catch(DocumentException de)
            {
                throw new Exception(de.Message);
            }
        }
    }
}
