using System;

namespace PriveRel
{
    /// <summary>
    /// The login at the credit gateway, which the credit-limit reset after a booking needs.
    /// </summary>
    public class gatewayUser
    {
        /// <summary>
        /// Whether user and password (its MD5) are a gateway login; false on any error.
        /// </summary>
        public bool checkLogin(string user, string passwort)
        {
            try
            {
                return new wsvop.VOPservice().checkLogin(user, passwort);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
