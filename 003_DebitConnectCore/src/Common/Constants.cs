using System.Globalization;

namespace Common
{
    public static class Constants
    {
        /// <summary>
        /// The culture the program writes and reads its dates and amounts in.
        /// </summary>
        public static readonly CultureInfo DefaultCultureInfo = new CultureInfo("de-DE");
    }
}
