using System;
using System.Data.SqlClient;

namespace DebitConnectCore
{
    /// <summary>
    /// Writes back into the ERP what happens to a case: dunning levels and customer blocks.
    /// </summary>
    public partial class upload
    {
        private readonly db dbconn = new db();

        public enum auftragArt
        {
            ZE,
            inkasso
        }

        /// <summary>
        /// Adds a dunning level (payment reminder or dunning by the service) to the invoice in the
        /// ERP's dbo.tZahlungsErinnerung. Returns the number of rows written (0 on an error).
        /// </summary>
        public int InsertMahnstufe(string kRechnung, string userID, string kFirma, string text, string stufe, string frist, string key, auftragArt art)
        {
            try
            {
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand("use " + userClass.mandDB + @";
                    insert into dbo.tZahlungsErinnerung (kRechnung, kMahnstufe, nMahnstufeAktuell, dErstellt, nFrist, kBenutzer, kFirma, cText)
                    values (@kRechnung, @kMahnstufe, @nMahnstufe, @dErstellt, @nFrist, @kBenutzer, @kFirma, @cText)", connection))
                {
                    command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(kRechnung));
                    command.Parameters.AddWithValue("@kMahnstufe", ToInt(key));
                    command.Parameters.AddWithValue("@nMahnstufe", ToInt(stufe));
                    command.Parameters.AddWithValue("@dErstellt", DateTime.Now);
                    command.Parameters.AddWithValue("@nFrist", ToInt(frist));
                    command.Parameters.AddWithValue("@kBenutzer", ToInt(userID));
                    command.Parameters.AddWithValue("@kFirma", ToInt(kFirma));
                    command.Parameters.AddWithValue("@cText", text + (art == auftragArt.inkasso ? " (Inkasso)" : ""));
                    connection.Open();
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "InsertMahnstufe", kRechnung);
                return 0;
            }
        }

        /// <summary>
        /// Blocks the invoice's customer in the ERP (when blocking is switched on) and keeps the
        /// level it was blocked at in vopAuftrag.nSperre, so that EntsperreKunde can lift it.
        /// </summary>
        public int sperreKunde(int kRechnung, int sperre, int level)
        {
            if (sperre <= 0)
            {
                return 0;
            }
            return Run(@"update dbo.tkunde set cSperre = 'Y' where kKunde = (select tKunde_kKunde from dbo.trechnung where kRechnung = @kRechnung);
                use eazybusiness;
                update dbo.vopAuftrag set nSperre = @nSperre where kRechnung = @kRechnung and kMandant = @kMandant;", kRechnung, level);
        }

        /// <summary>
        /// Lifts a block that sperreKunde set (nSperre &gt; 0); a customer blocked otherwise stays.
        /// </summary>
        public int EntsperreKunde(int kRechnung, int nSperre)
        {
            if (nSperre <= 0)
            {
                return 0;
            }
            return Run(@"update dbo.tkunde set cSperre = 'N' where kKunde = (select tKunde_kKunde from dbo.trechnung where kRechnung = @kRechnung);
                use eazybusiness;
                update dbo.vopAuftrag set nSperre = @nSperre where kRechnung = @kRechnung and kMandant = @kMandant;", kRechnung, 0);
        }

        private int Run(string sql, int kRechnung, int nSperre)
        {
            try
            {
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand("use " + userClass.mandDB + "; " + sql, connection))
                {
                    command.Parameters.AddWithValue("@kRechnung", kRechnung);
                    command.Parameters.AddWithValue("@nSperre", nSperre);
                    command.Parameters.AddWithValue("@kMandant", userClass.mandID);
                    connection.Open();
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Kundensperre", kRechnung.ToString());
                return 0;
            }
        }

        private static int ToInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }
    }
}
