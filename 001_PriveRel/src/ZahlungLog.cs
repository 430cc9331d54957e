/*
 * Plain data holder with three public string fields and no logic.
 */
using System;

namespace PriveRel
{
    public class zahlungLog
    {
        public String kBuchung;
        public String kZahlung;
        public String SKRkZahlung;
    }
}
