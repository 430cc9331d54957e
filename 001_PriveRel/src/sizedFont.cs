/*
 * Font subclass whose constructor sets the size, seven unless one is given.
 */
using iTextSharp.text;

namespace PriveRel {
    public class sizedFont : Font {
        public sizedFont(int size = 7) {
            Size = size;
        }
    }
}
