/*
 * Carries an integer TurnoverId and a double saldovalue, with no behaviour.
 */
namespace PriveRel {
    public class saldoResponse {
        public int TurnoverId;
        public double saldovalue;
    }
}
