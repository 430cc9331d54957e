/*
 * Holds a number string and a double value, with no behaviour.
 */
namespace PriveRel {
    public class gutschrift {
        public string Number;
        public double value;
    }
}
