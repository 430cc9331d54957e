/*
 * Keeps the cases in the eazybusiness tables in step with a remote service reached through
 * ws.VOPservice, and reads live figures from the database named by userClass.mandDB. getSyncList
 * picks the cases and starts a background Mahnstopp reset. For each case, getSyncStatus runs a
 * customer block check, then getChange, then doSynchRechnung. getChange compares stored and live
 * totals and calls syncRechnung, syncZahlung and syncGutschrift; doSynchRechnung pulls status and
 * invoice records back. Payment and credit differences become UPDATE, INSERT or DELETE rows that
 * syncAll pushes and mirrors into vopAuftragDetail, reporting through the shared isError flag.
 * BereinigeErledigte separately moves settled cases to status 1000.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using System.Data;
using System.Threading;

namespace DebitConnectCore
{
    /// <summary>
    /// One instance carries dbconn, tools and the isError flag across the calls of a sync run.
    /// Methods that build SqlCommand objects directly open their own SqlConnection from
    /// stringbuilder() rather than sharing one. The others go through dbconn helpers such as
    /// getSQLResults and insertSQL.
    /// </summary>
    public class sync
    {
        //reference to the dbconnection
        public db dbconn = new db();
        /// <summary>
        /// In the shown code it is used only by ResetMahnstoppViaSynch, which calls
        /// tools.setzeMahnstopp once for each due reset row.
        /// </summary>
        public tools tools = new tools();
        public int mandID { get; set; }
        /// <summary>
        /// Outcome flag of the most recent push. syncAll and syncGutschrift clear it on entry.
        /// syncAll and syncRechnung set it on a refused entry, on a handshake reporting "Error" or
        /// on an exception. syncGutschrift and syncZahlung read it after their row loops to decide
        /// whether to refresh the stored totals in vopAuftrag. Because syncAll clears it on each
        /// call, after such a loop it reflects only the last row pushed.
        /// </summary>
        public bool isError { get; set; }

        /// <summary>
        /// Connection string for every SqlConnection built in this class, fetched from dbconn on
        /// each call rather than cached.
        /// </summary>
        public string stringbuilder()
        {
            return this.dbconn.stringbuilder();
        }

        //handshake with webservervice (set sessionvariables)
        private string handshake()
        {
            // Asks the service for a session before each push. Callers switch on the returned
            // status: "OK" lets the push go ahead and "Error" counts as failure. Any exception,
            // for example when the service can't be reached, is logged under "HandshakeSync" and
            // turned into "Error". A status other than these two matches neither case in the
            // callers, so nothing is sent and isError keeps the value it had.
            try
            {
                DebitConnectCore.ws.VOPservice newhandshake = new ws.VOPservice();
                return newhandshake.handshake().status;
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "HandshakeSync", "0");
                return "Error";
            }
        }

        /// <summary>
        /// Decides which kinds of change a case has by comparing the amounts saved in vopAuftrag
        /// with the live ones in vBestellungEckDaten, then runs the matching sync methods. The
        /// three flags come from one row, so a case whose fWert, fZahlung and fGutschrift all moved
        /// triggers syncRechnung, syncZahlung and syncGutschrift in that order. The stored amounts
        /// are rewritten only by those methods after a push, which is why an unpushed difference
        /// shows up again on the next run.
        /// </summary>
        private void getChange(int kMandant, int kFirma, int kRechnung)
        {
            SqlConnection myConnection = new SqlConnection(this.stringbuilder());
            SqlCommand command = new SqlCommand();
            try
            {
                SqlDataReader reader;
                // Each column is 1 when the stored and live amounts differ and 0 otherwise. A NULL
                // on either side makes the comparison unknown, so that case yields 0. The inner
                // joins to trechnung, tkunde, tbestellung and the address with nTyp 1 mean a case
                // returns no row, and nothing is synced, unless all of them exist. Example: a
                // stored fZahlung of 50 against a live fZahlung of 80 gives Zahlung = 1, which
                // leads to syncZahlung.
                string query = @"
                    use eazybusiness

                    select
                        case when dbo.vopAuftrag.fwert <> " + userClass.mandDB + @".dbo.vBestellungEckDaten.fWert
                            then 1
                            else 0
                        end as Rechnung,
                        case when dbo.vopAuftrag.fZahlung <> " + userClass.mandDB + @".dbo.vBestellungEckDaten.fZahlung
                            then 1
                            else 0
                        end as Zahlung,
                        case when dbo.vopAuftrag.fGutschrift <> " + userClass.mandDB + @".dbo.vBestellungEckDaten.fGutschrift
                            then 1
                            else 0
                        end as Gutschrift
                    from
                        dbo.vopAuftrag
                        inner join " + userClass.mandDB + @".dbo.trechnung
                            on dbo.vopAuftrag.kRechnung = " + userClass.mandDB + @".dbo.trechnung.kRechnung
                            and dbo.vopAuftrag.kFirma = " + userClass.mandDB + @".dbo.trechnung.kFirma
                            and dbo.vopAuftrag.kMandant = " + kMandant + @"
                        inner join " + userClass.mandDB + @".dbo.vBestellungEckDaten
                            on " + userClass.mandDB + @".dbo.trechnung.tBestellung_kBestellung = " + userClass.mandDB + @".dbo.vBestellungEckDaten.kBestellung
                        inner join " + userClass.mandDB + @".dbo.tkunde
                            on " + userClass.mandDB + @".dbo.trechnung.tKunde_kKunde = " + userClass.mandDB + @".dbo.tkunde.kKunde
                        inner join " + userClass.mandDB + @".dbo.tbestellung
                            on " + userClass.mandDB + @".dbo.tbestellung.kBestellung = " + userClass.mandDB + @".dbo.tRechnung.tBestellung_kBestellung
                        inner join " + userClass.mandDB + @".Verkauf.tAuftragAdresse as rechnungsadresse
                            on rechnungsadresse.nTyp = 1
                            and rechnungsadresse.kAuftrag = " + userClass.mandDB + @".dbo.tBestellung.kBestellung
                    where
                        dbo.vopAuftrag.kMandant = " + kMandant + @"
                        and dbo.vopAuftrag.kFirma = " + kFirma + @"
                        and dbo.vopAuftrag.kRechnung = " + kRechnung;
                command.CommandText = query;
                command.CommandType = System.Data.CommandType.Text;
                command.Connection = myConnection;
                // The query text is built by concatenating the int keys and userClass.mandDB, so
                // userClass.mandDB must already name the mandant database before any sync runs.
                // Otherwise the joins point at the wrong database or the text doesn't parse.
                myConnection.Open();
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // The case expressions yield only 1 or 0, so after Convert.ToInt32 the tests
                    // below are plain on/off checks on each kind of change.
                    int rechnung = Convert.ToInt32(reader[0]);
                    int zahlung = Convert.ToInt32(reader[1]);
                    int gutschrift = Convert.ToInt32(reader[2]);
                    // Each sync runs in its own try block, so an exception in one of them doesn't
                    // stop the next. A failure in syncRechnung or syncGutschrift is dropped here,
                    // while one in syncZahlung is shown to the user in a message box with the
                    // exception text.
                    try
                    {
                        if (rechnung > 0)
                        {
                            syncRechnung(kMandant, kFirma, kRechnung);
                        }
                    }
                    catch (Exception)
                    {

                    }
                    try
                    {
                        if (zahlung > 0)
                        {
                            syncZahlung(kMandant, kFirma, kRechnung);
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error Synczahlung" + ex);
                    }

                    try
                    {
                        if (gutschrift > 0)
                        {
                            syncGutschrift(kMandant, kFirma, kRechnung);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                myConnection.Close();
            }
            catch (Exception ex)
            {
                // Errors from the comparison query itself, such as a failed open or a database
                // name in userClass.mandDB that doesn't exist, reach the user as a message box and
                // are not written to the log.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Mirrors the credits (tgutschrift rows) of one invoice into vopAuftragDetail through the
        /// service, then refreshes fGutschrift and fRestWert in vopAuftrag. The query yields one
        /// row per needed action, and each row goes through syncAll. The stored totals are
        /// refreshed only if isError is still false after the loop.
        /// </summary>
        private void syncGutschrift(int kMandant, int kFirma, int kRechnung)
        {
            // Cleared here so that, when the query yields no rows, the refresh below still runs.
            // The stored fGutschrift then catches up with the live value, and getChange stops
            // flagging the case.
            isError = false;
            SqlConnection myConnection = new SqlConnection(this.stringbuilder());
            SqlCommand command = new SqlCommand();
            SqlDataReader reader;
            // Three sets are unioned, all with the same 31 columns in the order syncAll expects.
            // UPDATE: credits already mirrored under cDetail 'Korrektur' with the same key and
            // date but a different amount. INSERT: credits whose kGutschrift is not yet among the
            // 'Korrektur' kDetail values. DELETE: mirrored 'Korrektur' rows whose kDetail no
            // longer matches any credit of the invoice. Amounts are negated, so an fPreis of 25 is
            // sent as -25; DELETE rows take the stored fwert instead.
            string query = @"
                use " + userClass.mandDB + @"

                select
                    'UPDATE',
                    dbo.trechnung.kFirma,
                    dbo.tgutschrift.dErstellt,
                    dbo.trechnung.nZahlungsziel,
                    dbo.trechnung.nInkassoStatus,
                    dbo.trechnung.cBezahlt,
                    dbo.tkunde.cKundenNr,
                    rechnungsadresse.cFirma,
                    rechnungsadresse.cAnrede,
                    rechnungsadresse.cTitel,
                    rechnungsadresse.cVorname,
                    rechnungsadresse.cName as Expr1,
                    rechnungsadresse.cStrasse,
                    rechnungsadresse.cPLZ,
                    rechnungsadresse.cOrt,
                    rechnungsadresse.cLand,
                    rechnungsadresse.cTel,
                    rechnungsadresse.cFax,
                    rechnungsadresse.cMail,
                    rechnungsadresse.cMobil,
                    cast('' as nvarchar(60)) as cZHaenden,
                    dbo.tkunde.cGeburtstag,
                    dbo.tkunde.nDebitorennr,
                    rechnungsadresse.cAdressZusatz,
                    dbo.tkunde.cSperre,
                    dbo.trechnung.kRechnung,
                    cast(dbo.tgutschrift.fPreis * - 1 as float) as Betrag,
                    dbo.tgutschrift.kGutschrift,
                    'Korrektur',
                    dbo.trechnung.cRechnungsNr,
                    dbo.tgutschrift.cGutschriftNr
                from
                    dbo.trechnung
                    inner join dbo.tkunde
                        on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                    inner join dbo.tbestellung
                        on dbo.tbestellung.kBestellung = dbo.tRechnung.tBestellung_kBestellung
                    inner join Verkauf.tAuftragAdresse as rechnungsadresse
                        on rechnungsadresse.nTyp = 1
                        and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung
                    inner join dbo.tgutschrift
                        on dbo.trechnung.kRechnung = dbo.tgutschrift.kRechnung
                    inner join eazybusiness.dbo.vopAuftragDetail
                        on dbo.trechnung.kRechnung = eazybusiness.dbo.vopAuftragDetail.kRechnung
                        and dbo.tgutschrift.dErstellt = eazybusiness.dbo.vopAuftragDetail.dErstellt
                        and dbo.trechnung.kFirma = eazybusiness.dbo.vopAuftragDetail.kFirma
                        and " + kMandant + @" = eazybusiness.dbo.vopAuftragDetail.kMandant
                        and dbo.tgutschrift.kGutschrift = eazybusiness.dbo.vopAuftragDetail.kDetail
                        and cast(dbo.tgutschrift.fPreis * - 1 as float) <> eazybusiness.dbo.vopAuftragDetail.fwert
                where
                    eazybusiness.dbo.vopAuftragDetail.cDetail = 'Korrektur'
                    and dbo.trechnung.kRechnung = " + kRechnung + @"
                    and dbo.trechnung.kFirma = " + kFirma + @"

                union

                select
                    'INSERT',
                    dbo.trechnung.kFirma,
                    dbo.tgutschrift.dErstellt,
                    dbo.trechnung.nZahlungsziel,
                    dbo.trechnung.nInkassoStatus,
                    dbo.trechnung.cBezahlt,
                    dbo.tkunde.cKundenNr,
                    rechnungsadresse.cFirma,
                    rechnungsadresse.cAnrede,
                    rechnungsadresse.cTitel,
                    rechnungsadresse.cVorname,
                    rechnungsadresse.cName as Expr1,
                    rechnungsadresse.cStrasse,
                    rechnungsadresse.cPLZ,
                    rechnungsadresse.cOrt,
                    rechnungsadresse.cLand,
                    rechnungsadresse.cTel,
                    rechnungsadresse.cFax,
                    rechnungsadresse.cMail,
                    rechnungsadresse.cMobil,
                    cast('' as nvarchar(60)) as cZHaenden,
                    dbo.tkunde.cGeburtstag,
                    dbo.tkunde.nDebitorennr,
                    rechnungsadresse.cAdressZusatz,
                    dbo.tkunde.cSperre,
                    dbo.trechnung.kRechnung,
                    cast(dbo.tgutschrift.fPreis * - 1 as float) as Betrag,
                    dbo.tgutschrift.kGutschrift,
                    'Korrektur',
                    dbo.trechnung.cRechnungsNr,
                    dbo.tgutschrift.cGutschriftNr
                from
                    dbo.trechnung
                    inner join dbo.tkunde
                        on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                    inner join dbo.tbestellung
                        on dbo.tbestellung.kBestellung = dbo.tRechnung.tBestellung_kBestellung
                    inner join Verkauf.tAuftragAdresse as rechnungsadresse
                        on rechnungsadresse.nTyp = 1
                        and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung
                    inner join dbo.tgutschrift
                        on dbo.trechnung.kRechnung = dbo.tgutschrift.kRechnung
                where
                    dbo.trechnung.kRechnung = " + kRechnung + @"
                    and dbo.trechnung.kFirma = " + kFirma + @"
                    and dbo.tgutschrift.kGutschrift not in
                        (
                            select
                                kDetail
                            from
                                eazybusiness.dbo.vopAuftragDetail
                            where
                                kMandant = " + kMandant + @"
                                and kFirma = " + kFirma + @"
                                and kRechnung = " + kRechnung + @"
                                and cDetail = 'Korrektur'
                        )

                union

                select
                    'DELETE',
                    kFirma,
                    dErstellt,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    kRechnung,
                    fwert as Betrag,
                    kDetail,
                    'Korrektur',
                    cRechnungsNr,
                    cGutschriftNr
                from
                    eazybusiness.dbo.vopAuftragDetail
                where
                    kMandant = " + kMandant + @"
                    and kFirma = " + kFirma + @"
                    and kRechnung = " + kRechnung + @"
                    and cDetail = 'Korrektur'
                    and kDetail not in
                        (
                            select
                                dbo.tgutschrift.kGutschrift
                            from
                                dbo.trechnung
                                inner join dbo.tkunde
                                    on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                                inner join dbo.tgutschrift
                                    on dbo.trechnung.kRechnung = dbo.tgutschrift.kRechnung
                            where
                                dbo.trechnung.kRechnung = " + kRechnung + @"
                                and dbo.trechnung.kFirma = " + kFirma + @"
                        )";
            command.CommandText = query;
            command.CommandType = System.Data.CommandType.Text;
            command.Connection = myConnection;
            myConnection.Open();
            reader = command.ExecuteReader();
            while (reader.Read())
            {
                try
                {
                    // Columns 0 to 27 map one to one onto the parameters action through kDetail.
                    // Then kMandant is slotted in, column 28 (the literal 'Korrektur') becomes
                    // cDetail, art is "Gutschrift", and columns 29 and 30 become rgNr and
                    // cKorrekturNr. DELETE rows carry NULL in the address columns, and
                    // DBNull.ToString() gives an empty string, so those arguments arrive as "".
                    this.syncAll(reader[0].ToString(),
                                reader[1].ToString(),
                                reader[2].ToString(),
                                reader[3].ToString(),
                                reader[4].ToString(),
                                reader[5].ToString(),
                                reader[6].ToString(),
                                reader[7].ToString(),
                                reader[8].ToString(),
                                reader[9].ToString(),
                                reader[10].ToString(),
                                reader[11].ToString(),
                                reader[12].ToString(),
                                reader[13].ToString(),
                                reader[14].ToString(),
                                reader[15].ToString(),
                                reader[16].ToString(),
                                reader[17].ToString(),
                                reader[18].ToString(),
                                reader[19].ToString(),
                                reader[20].ToString(),
                                reader[21].ToString(),
                                reader[22].ToString(),
                                reader[23].ToString(),
                                reader[24].ToString(),
                                reader[25].ToString(),
                                reader[26].ToString(),
                                reader[27].ToString(),
                                kMandant.ToString(),
                                reader[28].ToString(),
                                "Gutschrift",
                                reader[29].ToString(),
                                reader[30].ToString());
                }
                catch (Exception ex)
                {
                    // Catches what escapes syncAll, for example a failure opening its connection,
                    // which sits outside syncAll's own try. The row is logged with level "10" and
                    // the prefix "Gutschrift", and the loop moves on to the next row.
                    this.dbconn.insertLogBuch(kMandant.ToString(), userClass.userID, "Synchronisierung", kFirma.ToString(), kRechnung.ToString(), "Gutschrift : " + ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                }
            }
            // The reader is closed before the update because it holds the same connection. Unless
            // the connection string enables multiple active result sets, a SqlConnection accepts
            // no second command while a reader is open on it.
            reader.Close();
            if (!isError)
            {
                // Copies the live fGutschrift into vopAuftrag and recomputes fRestWert from
                // tRechnungEckdaten.fOffenerWert, rounded to two places and cast to decimal(28,2);
                // for example 12.346 becomes 12.35. The update reuses the command and the still
                // open connection from the query above.
                string update = @"
                    use " + userClass.mandDB + @";

                    update
                        eazybusiness.dbo.vopAuftrag
                    set
                        fGutschrift = dbo.vBestellungEckDaten.fGutschrift,
                        eazybusiness.dbo.vopAuftrag.fRestWert = cast(round(rechnungEckdaten.fOffenerWert, 2) as decimal(28, 2))
                    from
                        eazybusiness.dbo.vopAuftrag
                        inner join dbo.trechnung
                            on " + kMandant + @" = eazybusiness.dbo.vopAuftrag.kMandant
                            and dbo.trechnung.kFirma = eazybusiness.dbo.vopAuftrag.kFirma
                            and dbo.trechnung.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung
                        inner join dbo.vBestellungEckDaten
                            on dbo.trechnung.tBestellung_kBestellung = dbo.vBestellungEckDaten.kBestellung
                        inner join Rechnung.tRechnungEckdaten as rechnungEckdaten
                            on dbo.trechnung.kRechnung = rechnungEckdaten.kRechnung
                    where
                        dbo.trechnung.kRechnung = " + kRechnung + @"
                        and dbo.trechnung.kFirma = " + kFirma;
                command.CommandText = update;
                command.CommandType = System.Data.CommandType.Text;
                command.Connection = myConnection;
                command.ExecuteNonQuery();
                this.dbconn.insertLogBuch(kMandant.ToString(), userClass.userID, "Synchronisierung", kFirma.ToString(), kRechnung.ToString(), "Gutschrift übermittelt", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "0");
            }
            myConnection.Close();
        }
        /// <summary>
        /// Pushes one change row to the service and, once the service answers "ValidEntry", applies
        /// the same action to vopAuftragDetail so the row no longer shows up as a difference.
        /// Arguments must arrive in the order of the callers' query columns. The values are passed
        /// on as read, including empty strings for NULL columns.
        /// </summary>
        private void syncAll(
            string action,
            string kFirma,
            string dErstellt,
            string nZahlungsziel,
            string nInkassoStatus,
            string cBezahlt,
            string cKundenNr,
            string cFirma,
            string cAnrede,
            string cTitel,
            string cVorname,
            string cName,
            string cStrasse,
            string cPLZ,
            string cOrt,
            string cLand,
            string cTel,
            string cFax,
            string cEMail,
            string cMobil,
            string cZHaenden,
            string cGeburtstag,
            string nDebitorennr,
            string cAdressZusatz,
            string cSperre,
            string kRechnung,
            string betrag,
            string kDetail,
            string kMandant,
            string cDetail,
            string art,
            string rgNr,
            string cKorrekturNr)
        {
            isError = false;
            // The connection is opened before the try, so a failure to open leaves this method as
            // an exception for the caller's catch instead of being logged here.
            SqlConnection myConnection = new SqlConnection(this.stringbuilder());
            SqlCommand command = new SqlCommand();
            command.Connection = myConnection;
            myConnection.Open();
            try
            {
                // A fresh handshake precedes every row, so a caller whose query returned several
                // rows performs as many handshakes as pushes.
                string handshakeresult = this.handshake();
                switch (handshakeresult)
                {
                    case "OK":
                        DebitConnectCore.ws.VOPservice newchangeinterface = new ws.VOPservice();
                        // Credentials come from userClass.belmefenLoginData under the row's kFirma
                        // as text. That value was read from trechnung.kFirma or
                        // vopAuftragDetail.kFirma in the caller's query.
                        vopLoginClass userpass = userClass.belmefenLoginData[kFirma];
                        // Single quotes are stripped only from rgNr, cFirma, cVorname, cName and
                        // cStrasse before sending, so "Baker's" goes out as "Bakers". The local
                        // insert below still stores rgNr with its quotes. The remaining values
                        // pass unchanged, and action is the last argument.
                        if (newchangeinterface.addNewChange(
                                    userpass.user,
                                    userpass.authCode,
                                    art,
                                    rgNr.Replace("'", ""),
                                    cKorrekturNr,
                                    dErstellt,
                                    nZahlungsziel,
                                    nInkassoStatus,
                                    cBezahlt,
                                    cKundenNr,
                                    cFirma.Replace("'", ""),
                                    cAnrede,
                                    cTitel,
                                    cVorname.Replace("'", ""),
                                    cName.Replace("'", ""),
                                    cStrasse.Replace("'", ""),
                                    cPLZ,
                                    cOrt,
                                    cLand,
                                    cTel,
                                    cFax,
                                    cEMail,
                                    cMobil,
                                    cZHaenden,
                                    cGeburtstag,
                                    nDebitorennr,
                                    cAdressZusatz,
                                    cSperre,
                                    kRechnung,
                                    betrag,
                                    action).status == "ValidEntry")
                        {
                            //if Valid Entry
                            string vopCommandUpdate = "";
                            // action is the literal first column of the caller's query, one of
                            // UPDATE, INSERT or DELETE. Each one selects SQL against
                            // vopAuftragDetail keyed by kMandant, kFirma, kRechnung, cDetail and
                            // kDetail.
                            switch (action)
                            {
                                case "UPDATE":
                                    // Style 104 reads the date as day.month.year, so the change
                                    // relies on ToString in the caller having written dErstellt in
                                    // that order. The amount's decimal comma becomes a dot before
                                    // SQL Server converts it, so "-25,5" is stored as -25.5.
                                    vopCommandUpdate = @"
                                        use eazybusiness

                                        update
                                            dbo.vopAuftragDetail
                                        set
                                            dErstellt = convert(datetime, @dErstellt, 104),
                                            fwert = replace(@betrag, ',', '.')
                                        where
                                            kMandant = @kMandant
                                            and kFirma = @kFirma
                                            and kRechnung = @kRechnung
                                            and cDetail = @cDetail
                                            and kDetail = @kDetail";
                                    break;
                                case "INSERT":
                                    // Inserts the mirror row, including the invoice number and the
                                    // credit number. For payments, cKorrekturNr is the literal 0
                                    // from syncZahlung's query, so it is stored as "0".
                                    vopCommandUpdate = @"
                                        use eazybusiness

                                        insert into
                                            dbo.vopAuftragDetail
                                        (
                                            kMandant,
                                            kFirma,
                                            kRechnung,
                                            kDetail,
                                            cDetail,
                                            dErstellt,
                                            fwert,
                                            cRechnungsNr,
                                            cGutschriftNr
                                        )
                                        values
                                        (
                                            @kMandant,
                                            @kFirma,
                                            @kRechnung,
                                            @kDetail,
                                            @cDetail,
                                            convert(datetime, @dErstellt, 104),
                                            replace(@betrag, ',', '.'),
                                            @rgNr,
                                            @cKorrekturNr
                                        )";
                                    break;
                                case "DELETE":
                                    // Only the five key columns select the row to remove; date and
                                    // amount play no part in the match.
                                    vopCommandUpdate = @"
                                        use eazybusiness

                                        delete from
                                            dbo.vopAuftragDetail
                                        where
                                            kMandant = @kMandant
                                            and kFirma = @kFirma
                                            and kRechnung = @kRechnung
                                            and cDetail = @cDetail
                                            and kDetail = @kDetail";
                                    break;
                            }
                            // The nine parameters are added whatever the action. AddWithValue
                            // types them as text from the string arguments, which leaves SQL
                            // Server to convert kMandant, kFirma, kRechnung and kDetail to the
                            // column types.
                            command.CommandText = vopCommandUpdate;
                            command.Parameters.AddWithValue("@dErstellt", dErstellt);
                            command.Parameters.AddWithValue("@betrag", betrag);
                            command.Parameters.AddWithValue("@kMandant", kMandant);
                            command.Parameters.AddWithValue("@kFirma", kFirma);
                            command.Parameters.AddWithValue("@kRechnung", kRechnung);
                            command.Parameters.AddWithValue("@cDetail", cDetail);
                            command.Parameters.AddWithValue("@kDetail", kDetail);
                            command.Parameters.AddWithValue("@rgNr", rgNr);
                            command.Parameters.AddWithValue("@cKorrekturNr", cKorrekturNr);
                            command.ExecuteNonQuery();
                        }
                        else
                        {
                            // A refused entry writes nothing locally, so the caller's query
                            // produces the same row again on the next run and it is resent.
                            isError = true;
                        }
                        break;
                    case "Error":
                        isError = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception after the open, including from the service call or the local
                // write, sets isError and is logged with level "10" and the prefix "SyncKunde".
                isError = true;
                this.dbconn.insertLogBuch(kMandant, userClass.userID, "Synchronisierung", kFirma, kRechnung, "SyncKunde : " + ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
            }
            myConnection.Close();
        }
        /// <summary>
        /// Runs one statement on its own connection. syncRechnung uses it so the vopAuftrag update
        /// happens only after the service accepted the change, while syncRechnung's own reader
        /// still occupies the first connection.
        /// </summary>
        private void insertDaten(string query)
        {
            SqlConnection myConnection = new SqlConnection(this.stringbuilder());
            SqlCommand command = new SqlCommand();
            command.CommandText = query;
            command.CommandType = System.Data.CommandType.Text;
            command.Connection = myConnection;
            myConnection.Open();
            command.ExecuteNonQuery();
            myConnection.Close();
        }
        /// <summary>
        /// Pushes a changed invoice total. The live fWert and open value are copied into vopAuftrag
        /// only after the service took the change, so a failed push is tried again on the next run.
        /// </summary>
        private void syncRechnung(int kMandant, int kFirma, int kRechnung)
        {
            // Reads the invoice with its nTyp 1 address and the live fWert. Below, only columns 0
            // (cRechnungsNr), 10 (cKundenNr) and 11 (fWert) are used. A missing address, customer,
            // order or vBestellungEckDaten row yields no row, and then nothing is sent or updated.
            string query = @"
                use " + userClass.mandDB + @"

                select
                    dbo.trechnung.cRechnungsNr,
                    rechnungsadresse.cFirma,
                    rechnungsadresse.cAnrede,
                    rechnungsadresse.cTitel,
                    rechnungsadresse.cVorname,
                    rechnungsadresse.cName,
                    rechnungsadresse.cStrasse,
                    rechnungsadresse.cPLZ,
                    rechnungsadresse.cOrt,
                    rechnungsadresse.cLand,
                    dbo.tkunde.cKundenNr,
                    dbo.vBestellungEckDaten.fWert
                from
                    dbo.trechnung
                    inner join dbo.tkunde
                        on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                    inner join dbo.tbestellung
                        on dbo.tbestellung.kBestellung = dbo.tRechnung.tBestellung_kBestellung
                    inner join Verkauf.tAuftragAdresse as rechnungsadresse
                        on rechnungsadresse.nTyp = 1
                        and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung
                    inner join dbo.vBestellungEckDaten
                        on dbo.vBestellungEckDaten.kBestellung = dbo.trechnung.tBestellung_kBestellung
                where
                    dbo.trechnung.kRechnung = " + kRechnung + @"
                    and dbo.trechnung.kFirma = " + kFirma;

            SqlConnection myConnection = new SqlConnection(this.stringbuilder());
            SqlCommand command = new SqlCommand();
            command.CommandType = System.Data.CommandType.Text;
            command.Connection = myConnection;
            command.CommandText = query;
            myConnection.Open();
            SqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {

                // Built for every row but executed only after acceptance. It writes the live fWert
                // into vopAuftrag and recomputes fRestWert with the same rounding as in
                // syncGutschrift and syncZahlung.
                string updateInsert = @"
                    use " + userClass.mandDB + @";

                    update
                        eazybusiness.dbo.vopAuftrag
                    set
                        fwert = dbo.vBestellungEckDaten.fWert,
                        eazybusiness.dbo.vopAuftrag.fRestWert = cast(round(rechnungEckdaten.fOffenerWert, 2) as decimal(28, 2))
                    from
                        eazybusiness.dbo.vopAuftrag
                        inner join dbo.trechnung
                            on " + kMandant + @" = eazybusiness.dbo.vopAuftrag.kMandant
                            and dbo.trechnung.kFirma = eazybusiness.dbo.vopAuftrag.kFirma
                            and dbo.trechnung.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung
                        inner join dbo.vBestellungEckDaten
                            on dbo.trechnung.tBestellung_kBestellung = dbo.vBestellungEckDaten.kBestellung
                        inner join Rechnung.tRechnungEckdaten as rechnungEckdaten
                            on dbo.trechnung.kRechnung = rechnungEckdaten.kRechnung
                    where
                        dbo.trechnung.kRechnung = " + kRechnung + @"
                        and dbo.trechnung.kFirma = " + kFirma;
                try
                {
                    // Handshake and push happen inside the row loop, so each returned row causes
                    // one handshake and one push.
                    string handshakeString = this.handshake();
                    switch (handshakeString)
                    {
                        case "OK":
                            DebitConnectCore.ws.VOPservice inter = new ws.VOPservice();
                            // kFirma is converted to text for the lookup, matching the string keys
                            // that syncAll and getSyncStatus use in belmefenLoginData.
                            vopLoginClass userpass = userClass.belmefenLoginData[kFirma.ToString()];
                            // Only the invoice number, customer number, kRechnung and the new
                            // total are sent. Every other field is empty, and the action is always
                            // UPDATE with the fixed art "Rechnung".
                            if (inter.addNewChange(
                                        userpass.user,
                                        userpass.authCode,
                                        "Rechnung",
                                        reader[0].ToString(),
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        reader[10].ToString(),
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        kRechnung.ToString(),
                                        reader[11].ToString(),
                                        "UPDATE").status == "ValidEntry")
                            {
                                //if Valid Entry
                                this.insertDaten(updateInsert);
                                this.dbconn.insertLogBuch(kMandant.ToString(), userClass.userID, "Synchronisierung", kFirma.ToString(), kRechnung.ToString(), "Rechnung übermittelt", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "0");
                            }
                            else
                            {
                                this.isError = true;
                                this.dbconn.insertLogBuch(kMandant.ToString(), userClass.userID, "Synchronisierung", kFirma.ToString(), kRechnung.ToString(), "Rechnungsänderung konnte nicht übermittelt werden", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                            }
                            break;
                        // An "Error" from handshake, which also covers exceptions raised inside
                        // it, is logged as the service not being reachable, and vopAuftrag stays
                        // untouched.
                        case "Error":
                            this.isError = true;
                            this.dbconn.insertLogBuch(kMandant.ToString(), userClass.userID, "Synchronisierung", kFirma.ToString(), kRechnung.ToString(), "Webservice nicht erreichbar", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the service call or from insertDaten end up here. They set
                    // isError and are logged with the prefix "Rechnung", and the loop continues
                    // with the next row.
                    this.isError = true;
                    this.dbconn.insertLogBuch(kMandant.ToString(), userClass.userID, "Synchronisierung", kFirma.ToString(), kRechnung.ToString(), "Rechnung : " + ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                }
            }
            reader.Close();
            myConnection.Close();
        }
        /// <summary>
        /// Mirrors the payments (tZahlung rows) linked to the invoice's order into vopAuftragDetail
        /// with cDetail 'Zahlung', then refreshes fZahlung and fRestWert in vopAuftrag. Unlike
        /// syncGutschrift, it doesn't clear isError itself. It relies on syncAll clearing it on
        /// every call, together with its own success flag.
        /// </summary>
        private void syncZahlung(int kMandant, int kFirma, int kRechnung)
        {
            SqlConnection myConnection = new SqlConnection(this.stringbuilder());
            SqlCommand command = new SqlCommand();
            SqlDataReader reader;
            // Stays false when the query yields no rows, so in that case the stored fZahlung is
            // not refreshed by this call.
            bool success = false;
            // Same three-part union as in syncGutschrift, with these differences. Payments are
            // matched through the order (tZahlung.kBestellung equals the invoice's
            // tBestellung_kBestellung), and the nInkassoStatus slot carries tzahlung.cName. The
            // negated fBetrag is the amount, and the last column is the literal 0. UPDATE and
            // INSERT skip payments whose cHinweis contains Core.RealsierungVOPHinweisText; isnull
            // turns a NULL note into an empty string, so payments without a note are kept.
            string query = @"
                use " + userClass.mandDB + @"

                select
                    'UPDATE',
                    dbo.trechnung.kFirma,
                    dbo.tZahlung.dDatum,
                    dbo.trechnung.nZahlungsziel,
                    dbo.tzahlung.cName as zahlartname,
                    dbo.trechnung.cBezahlt,
                    dbo.tkunde.cKundenNr,
                    rechnungsadresse.cFirma,
                    rechnungsadresse.cAnrede,
                    rechnungsadresse.cTitel,
                    rechnungsadresse.cVorname,
                    rechnungsadresse.cName as Expr1,
                    rechnungsadresse.cStrasse,
                    rechnungsadresse.cPLZ,
                    rechnungsadresse.cOrt,
                    rechnungsadresse.cLand,
                    rechnungsadresse.cTel,
                    rechnungsadresse.cFax,
                    rechnungsadresse.cMail,
                    rechnungsadresse.cMobil,
                    cast('' as nvarchar(60)) as cZHaenden,
                    dbo.tkunde.cGeburtstag,
                    dbo.tkunde.nDebitorennr,
                    rechnungsadresse.cAdressZusatz,
                    dbo.tkunde.cSperre,
                    dbo.trechnung.kRechnung,
                    cast(dbo.tZahlung.fBetrag * - 1 as float) as Betrag,
                    dbo.tZahlung.kZahlung,
                    'Zahlung',
                    dbo.trechnung.cRechnungsNr,
                    0
                from
                    dbo.trechnung
                    inner join dbo.tkunde
                        on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                    inner join dbo.tbestellung
                        on dbo.tbestellung.kBestellung = dbo.tRechnung.tBestellung_kBestellung
                    inner join Verkauf.tAuftragAdresse as rechnungsadresse
                        on rechnungsadresse.nTyp = 1
                        and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung
                    inner join dbo.tZahlung
                        on dbo.trechnung.tBestellung_kBestellung = dbo.tZahlung.kBestellung
                    inner join eazybusiness.dbo.vopAuftragDetail
                        on dbo.trechnung.kRechnung = eazybusiness.dbo.vopAuftragDetail.kRechnung
                        and dbo.tZahlung.dDatum = eazybusiness.dbo.vopAuftragDetail.dErstellt
                        and dbo.trechnung.kFirma = eazybusiness.dbo.vopAuftragDetail.kFirma
                        and " + kMandant + @" = eazybusiness.dbo.vopAuftragDetail.kMandant
                        and dbo.tZahlung.kZahlung = eazybusiness.dbo.vopAuftragDetail.kDetail
                        and cast(dbo.tZahlung.fBetrag * - 1 as float) <> eazybusiness.dbo.vopAuftragDetail.fwert
                where
                    isnull(dbo.tZahlung.cHinweis, '') not like '%" + Core.RealsierungVOPHinweisText + @"%'
                    and dbo.trechnung.kRechnung = " + kRechnung + @"
                    and dbo.trechnung.kFirma = " + kFirma + @"
                    and eazybusiness.dbo.vopAuftragDetail.cDetail = 'Zahlung'

                union

                select
                    'INSERT',
                    dbo.trechnung.kFirma,
                    dbo.tZahlung.dDatum,
                    dbo.trechnung.nZahlungsziel,
                    dbo.tzahlung.cName as zahlartname,
                    dbo.trechnung.cBezahlt,
                    dbo.tkunde.cKundenNr,
                    rechnungsadresse.cFirma,
                    rechnungsadresse.cAnrede,
                    rechnungsadresse.cTitel,
                    rechnungsadresse.cVorname,
                    rechnungsadresse.cName as Expr1,
                    rechnungsadresse.cStrasse,
                    rechnungsadresse.cPLZ,
                    rechnungsadresse.cOrt,
                    rechnungsadresse.cLand,
                    rechnungsadresse.cTel,
                    rechnungsadresse.cFax,
                    rechnungsadresse.cMail,
                    rechnungsadresse.cMobil,
                    cast('' as nvarchar(60)) as cZHaenden,
                    dbo.tkunde.cGeburtstag,
                    dbo.tkunde.nDebitorennr,
                    rechnungsadresse.cAdressZusatz,
                    dbo.tkunde.cSperre,
                    dbo.trechnung.kRechnung,
                    cast(dbo.tZahlung.fBetrag * - 1 as float) as Betrag,
                    dbo.tZahlung.kZahlung,
                    'Zahlung',
                    dbo.trechnung.cRechnungsNr,
                    0
                from
                    dbo.trechnung
                    inner join dbo.tbestellung
                        on dbo.tbestellung.kBestellung = dbo.tRechnung.tBestellung_kBestellung
                    inner join Verkauf.tAuftragAdresse as rechnungsadresse
                        on rechnungsadresse.nTyp = 1
                        and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung
                    inner join dbo.tkunde
                        on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                    inner join dbo.tZahlung
                        on dbo.trechnung.tBestellung_kBestellung = dbo.tZahlung.kBestellung
                where
                    isnull(dbo.tZahlung.cHinweis, '') not like '%" + Core.RealsierungVOPHinweisText + @"%'
                    and dbo.trechnung.kRechnung = " + kRechnung + @"
                    and dbo.trechnung.kFirma = " + kFirma + @"
                    and dbo.tZahlung.kZahlung not in
                        (
                            select
                                kDetail
                            from
                                eazybusiness.dbo.vopAuftragDetail
                            where
                                kMandant = " + kMandant + @"
                                and kFirma = " + kFirma + @"
                                and kRechnung = " + kRechnung + @"
                                and cDetail = 'Zahlung'
                        )

                union

                select
                    'DELETE',
                    kFirma,
                    dErstellt,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    kRechnung,
                    fwert as Betrag,
                    kDetail,
                    'Zahlung',
                    cRechnungsNr,
                    0
                from
                    eazybusiness.dbo.vopAuftragDetail
                where
                    kMandant = " + kMandant + @"
                    and kFirma = " + kFirma + @"
                    and kRechnung = " + kRechnung + @"
                    and cDetail = 'Zahlung'
                    and kDetail not in
                        (
                            select
                                dbo.tZahlung.kZahlung
                            from
                                dbo.trechnung
                                inner join dbo.tkunde
                                    on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                                inner join dbo.tZahlung
                                    on dbo.trechnung.tBestellung_kBestellung = dbo.tZahlung.kBestellung
                            where
                                dbo.trechnung.kRechnung = " + kRechnung + @"
                                and dbo.trechnung.kFirma = " + kFirma + @"
                        )";
            command.CommandText = query;
            command.CommandType = System.Data.CommandType.Text;
            command.Connection = myConnection;
            myConnection.Open();
            reader = command.ExecuteReader();
            while (reader.Read())
            {
                try
                {
                    // Same column mapping as in syncGutschrift, with art "Zahlung" and cDetail
                    // taken from the literal 'Zahlung' in column 28.
                    this.syncAll(reader[0].ToString(),
                                reader[1].ToString(),
                                reader[2].ToString(),
                                reader[3].ToString(),
                                reader[4].ToString(),
                                reader[5].ToString(),
                                reader[6].ToString(),
                                reader[7].ToString(),
                                reader[8].ToString(),
                                reader[9].ToString(),
                                reader[10].ToString(),
                                reader[11].ToString(),
                                reader[12].ToString(),
                                reader[13].ToString(),
                                reader[14].ToString(),
                                reader[15].ToString(),
                                reader[16].ToString(),
                                reader[17].ToString(),
                                reader[18].ToString(),
                                reader[19].ToString(),
                                reader[20].ToString(),
                                reader[21].ToString(),
                                reader[22].ToString(),
                                reader[23].ToString(),
                                reader[24].ToString(),
                                reader[25].ToString(),
                                reader[26].ToString(),
                                reader[27].ToString(),
                                kMandant.ToString(),
                                reader[28].ToString(),
                                "Zahlung",
                                reader[29].ToString(),
                                reader[30].ToString());
                    // Reassigned on every row, so after the loop success describes only the last
                    // row. The refresh below runs only when that last row went through syncAll
                    // without throwing and isError is false.
                    success = true;
                }
                catch (Exception ex)
                {
                    success = false;
                    this.dbconn.insertLogBuch(kMandant.ToString(), userClass.userID, "Synchronisierung", kFirma.ToString(), kRechnung.ToString(), "Zahlung: " + ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                }
            }
            reader.Close();
            if (!isError && success)
            {
                try
                {
                    // Copies the live fZahlung and recomputes fRestWert with two-place rounding.
                    // Any exception here is dropped by the empty catch, so the stored total and
                    // the success log entry then stay unchanged.
                    string update = @"
                        use " + userClass.mandDB + @";

                        update
                            eazybusiness.dbo.vopAuftrag
                        set
                            fZahlung = dbo.vBestellungEckDaten.fZahlung,
                            eazybusiness.dbo.vopAuftrag.fRestWert = cast(round(rechnungEckdaten.fOffenerWert, 2) as decimal(28, 2))
                        from
                            eazybusiness.dbo.vopAuftrag
                            inner join dbo.trechnung
                                on " + kMandant + @" = eazybusiness.dbo.vopAuftrag.kMandant
                                and dbo.trechnung.kFirma = eazybusiness.dbo.vopAuftrag.kFirma
                                and dbo.trechnung.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung
                            inner join dbo.vBestellungEckDaten
                                on dbo.trechnung.tBestellung_kBestellung = dbo.vBestellungEckDaten.kBestellung
                            inner join Rechnung.tRechnungEckdaten as rechnungEckdaten
                                on dbo.trechnung.kRechnung = rechnungEckdaten.kRechnung
                        where
                            dbo.trechnung.kRechnung = " + kRechnung + @"
                            and dbo.trechnung.kFirma = " + kFirma;
                    command.CommandText = update;
                    command.CommandType = System.Data.CommandType.Text;
                    command.Connection = myConnection;
                    command.ExecuteNonQuery();
                    this.dbconn.insertLogBuch(kMandant.ToString(), userClass.userID, "Synchronisierung", kFirma.ToString(), kRechnung.ToString(), "Zahlung wurde übermittelt", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "0");
                }
                catch (Exception)
                {

                }

            }
            myConnection.Close();
        }
        /// <summary>
        /// Runs only when Core.neueJTLWawi is set. It looks for a vopStatus row of the case that
        /// still holds nMandart 0; each such row reads as "0", so InsertMahnstufe is called exactly
        /// when the service reports an art other than "0". Example: stored 0 and reported "1" leads
        /// to the call with upload.auftragArt.inkasso, while stored 1 returns no row and nothing
        /// happens. updateVOPStatusXML calls it before writing the new nMandart, so it still sees
        /// the old value.
        /// </summary>
        private void updateMahnstufeFromMahnserivce(string kRechnung, string kMandant, string kFirma, string art)
        {
            if (Core.neueJTLWawi)
            {
                try
                {
                    //wenn art ungleich nmandart dann editieren
                    bool updateMahnstufe = false;
                    SqlConnection myConnection = new SqlConnection(this.stringbuilder());
                    SqlCommand command = new SqlCommand();
                    command.Connection = myConnection;
                    myConnection.Open();

                    string query = @"
                        use eazybusiness;

                        select
                            nMandart
                        from
                            dbo.vopStatus
                        where
                            nMandart = 0
                            and kFirma = @kFirma
                            and kRechnung = @kRechnung
                            and kMandant = @kMandant";
                    command.CommandText = query;
                    command.Parameters.AddWithValue("@kFirma", kFirma);
                    command.Parameters.AddWithValue("@kRechnung", kRechnung);
                    command.Parameters.AddWithValue("@kMandant", kMandant);
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        if (reader[0].ToString() != art)
                        {
                            updateMahnstufe = true;
                        }

                    }
                    myConnection.Close();
                    if (updateMahnstufe)
                    {
                        // The new entry uses the user's values from userClass: kFirma,
                        // JTLstufeMahnung, FristMahnung and JTLkeyMahnung, with the fixed text
                        // "DebitConnect Inkasso".
                        upload editMahnwesen = new upload();
                        editMahnwesen.InsertMahnstufe(kRechnung, userClass.userID, userClass.kFirma, "DebitConnect Inkasso", userClass.JTLstufeMahnung, userClass.FristMahnung, userClass.JTLkeyMahnung, upload.auftragArt.inkasso);

                    }

                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Applies one status record from the service to vopStatus and vopAuftrag and returns
        /// vorgang with a new ergebnis whose StatusText describes the outcome. When syncdaten.art
        /// is null, nothing is written and the text stays the default. A SqlException sets the
        /// error on the result and writes two log entries; other exceptions leave this method.
        /// </summary>
        private syncVorgang updateVOPStatusXML(syncVorgang vorgang, syncDataGetStatus syncdaten)
        {
            syncErgebnis syncergebnis = new syncErgebnis();
            string kRechnung = vorgang.kRechnung;
            string kMandant = vorgang.kMandant;
            string kFirma = vorgang.kFirma;
            string syncArt = syncdaten.art;
            // Default text, returned when the service sent no art or when a SqlException
            // interrupts the method before the switch below.
            string statusText = "Akte in vorbereitung";
            try
            {
                if (syncdaten.art != null)
                {
                    string syncgsgenerell = syncdaten.gsgenerell;
                    string syncgsoffen = syncdaten.gsoffen;
                    string syncstatus = syncdaten.status;
                    string synctitel = syncdaten.titel;
                    string synctzv = syncdaten.tzv;
                    string synchash = "";
                    // orderhash is Core.GetMD5Hash of the service's hash, or of kRechnung when the
                    // service sent none, so a non-null art always leads to a hash value being
                    // written.
                    if (syncdaten.hash == null)
                    {
                        synchash = Core.GetMD5Hash(vorgang.kRechnung);
                    }
                    else
                    {
                        synchash = Core.GetMD5Hash(syncdaten.hash);
                    }

                    string syncErledigt = syncdaten.erledigt;
                    string synclastLea = syncdaten.lastLea;
                    string synctAdresse = syncdaten.adresse;

                    updateMahnstufeFromMahnserivce(kRechnung, kMandant, kFirma, syncArt);

                    SqlConnection myConnection = new SqlConnection(this.stringbuilder());
                    SqlCommand command = new SqlCommand();
                    command.Connection = myConnection;
                    myConnection.Open();
                    SqlDataReader reader;
                    // One transaction. The first update writes all status fields only when at
                    // least one of them differs or lastLeaBack is older than lastLea; AND binds
                    // tighter than OR, so each OR branch repeats the three key columns to stay on
                    // this case. lastLeaBack takes lastLea in the same step. orderhash is written
                    // regardless. Then art and erledigt set nVOPStatus: 0/0 gives 55, 0/1 gives
                    // 59, 1/0 gives 95 and 1/1 gives 99, while other pairs leave it unchanged.
                    string query = @"
                        use eazybusiness;

                        begin transaction;

                        begin try
                            update
                                dbo.vopStatus
                            set
                                fGesamt = @gsgenerell,
                                fOffen = @gsoffen,
                                nMandart = @art,
                                nStatus = @status,
                                nTituliert = @titel,
                                nTZV = @tzv,
                                nErledigt = @erledigt,
                                nAdresse = @adresse,
                                lastLea = @lastLea,
                                lastLeaBack = @lastLea
                            where
                                kMandant = @kMandant
                                and kFirma = @kFirma
                                and kRechnung = @kRechnung
                                and fGesamt != @gsgenerell
                                or
                                    kMandant = @kMandant
                                    and kFirma = @kFirma
                                    and kRechnung = @kRechnung
                                    and fOffen != @gsoffen
                                or
                                    kMandant = @kMandant
                                    and kFirma = @kFirma
                                    and kRechnung = @kRechnung
                                    and nMandart != @art
                                or
                                    kMandant = @kMandant
                                    and kFirma = @kFirma
                                    and kRechnung = @kRechnung
                                    and nStatus != @status
                                or
                                    kMandant = @kMandant
                                    and kFirma = @kFirma
                                    and kRechnung = @kRechnung
                                    and nTituliert != @titel
                                or
                                    kMandant = @kMandant
                                    and kFirma = @kFirma
                                    and kRechnung = @kRechnung
                                    and nTZV != @tzv
                                or
                                    kMandant = @kMandant
                                    and kFirma = @kFirma
                                    and kRechnung = @kRechnung
                                    and nErledigt != @erledigt
                                or
                                    kMandant = @kMandant
                                    and kFirma = @kFirma
                                    and kRechnung = @kRechnung
                                    and nAdresse != @adresse
                                or
                                    kMandant = @kMandant
                                    and kFirma = @kFirma
                                    and kRechnung = @kRechnung
                                    and lastLeaBack < @lastLea;

                            update
                                dbo.vopStatus
                            set
                                orderhash = @hash
                            where
                                kFirma = @kFirma
                                and kMandant = @kMandant
                                and kRechnung = @kRechnung

                            if @art = 0 and @erledigt = 0
                                begin 
                                    update
                                        dbo.vopAuftrag
                                    set
                                        nVOPStatus = 55
                                    where
                                        kMandant = @kMandant
                                        and kFirma = @kFirma
                                        and kRechnung = @kRechnung
                                end

                            if (@art = 0) and (@erledigt = 1)
                                begin 
                                    update
                                        dbo.vopAuftrag
                                    set
                                        nVOPStatus = 59
                                    where kMandant = @kMandant
                                        and kFirma = @kFirma
                                        and kRechnung = @kRechnung
                                end

                            if (@art = 1) and (@erledigt = 0)
                                begin 
                                    update
                                        dbo.vopAuftrag
                                    set
                                        nVOPStatus = 95
                                    where kMandant = @kMandant
                                        and kFirma = @kFirma
                                        and kRechnung = @kRechnung
                                end

                            if (@art = 1) and (@erledigt = 1)
                                begin 
                                    update
                                        dbo.vopAuftrag
                                    set
                                        nVOPStatus = 99
                                    where kMandant = @kMandant
                                        and kFirma = @kFirma
                                        and kRechnung = @kRechnung
                                end
                        end try

                        begin catch
                            select
                                error_number() as ErrorNumber,
                                error_severity() as ErrorSeverity,
                                error_state() as ErrorState,
                                error_procedure() as ErrorProcedure,
                                error_line() as ErrorLine,
                                error_message() as ErrorMessage;

                            if @@trancount > 0
                                rollback transaction;

                            insert into
                                eazybusiness.dbo.vopLOG
                            (
                                kMandant,
                                kBenutzer,
                                cAction,
                                kFirma,
                                kRechnung,
                                cData,
                                dErstellt,
                                nLoglevel
                            )
                            values
                            (
                                0,
                                0,
                                'Sync VOP',
                                0,
                                0,
                                cast(isnull(error_number(), '') as varchar(256)) + ' '
                                + cast(isnull(error_severity(), '') as varchar(256)) + ' '
                                + cast(isnull(error_state(), '') as varchar(256)) + ' '
                                + cast(isnull(error_procedure(), '') as varchar(256)) + ' '
                                + cast(isnull(error_line(), '') as varchar(256)) + ' '
                                + isnull(error_message(), ''),
                                getdate(),
                                10
                            )
                        end catch;

                        if @@trancount > 0
                            commit transaction;";

                    command.CommandText = query;
                    // Values are passed as strings through AddWithValue, so SQL Server converts
                    // them when comparing and storing. A value it can't convert raises an error
                    // inside the batch's try block, and the batch's catch then rolls back and
                    // writes to vopLOG with zero keys.
                    command.Parameters.AddWithValue("@gsgenerell", syncgsgenerell);
                    command.Parameters.AddWithValue("@gsoffen", syncgsoffen);
                    command.Parameters.AddWithValue("@art", syncArt);
                    command.Parameters.AddWithValue("@status", syncstatus);
                    command.Parameters.AddWithValue("@titel", synctitel);
                    command.Parameters.AddWithValue("@tzv", synctzv);
                    command.Parameters.AddWithValue("@erledigt", syncErledigt);
                    command.Parameters.AddWithValue("@adresse", synctAdresse);
                    command.Parameters.AddWithValue("@lastLea", synclastLea);
                    command.Parameters.AddWithValue("@hash", synchash);
                    command.Parameters.AddWithValue("@kMandant", kMandant);
                    command.Parameters.AddWithValue("@kFirma", kFirma);
                    command.Parameters.AddWithValue("@kRechnung", kRechnung);
                    // The batch's catch reports an error as a result row instead of raising it, so
                    // reading and discarding the rows lets the batch run to its end. A failure
                    // handled inside the batch therefore doesn't reach the catch below, and the
                    // status text is still set from the service values.
                    reader = command.ExecuteReader();
                    while (reader.Read()) { }
                    // The text follows the nVOPStatus mapping in the batch. art "1" with erledigt
                    // "0" gives "10" and the text "Inkasso in weiterer Bearbeitung". A pair
                    // outside 0 and 1, say "2" and "0", is shown raw as "20".
                    string finalFlag = syncArt + syncErledigt;
                    switch (finalFlag)
                    {
                        case "00":
                            statusText = "Mahnung in weiterer Bearbeitung";
                            break;
                        case "01":
                            statusText = "Mahnung erledigt";
                            break;
                        case "10":
                            statusText = "Inkasso in weiterer Bearbeitung";
                            break;
                        case "11":
                            statusText = "Inkasso erledigt";
                            break;
                        default:
                            statusText = finalFlag;
                            break;
                    }
                    myConnection.Close();
                }
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught here. Anything else propagates to doSynchRechnung,
                // whose inner catch reports it as an XML error.
                syncergebnis.error.isError = true;
                syncergebnis.error.errMsg = "Fehler bei der Synchronisierung";
                this.dbconn.insertLogBuch(kMandant, userClass.userID, "Synchronisierung", kFirma, kRechnung, "UpdateVOPStatus : " + ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                this.dbconn.insertLogBuch(kMandant, userClass.userID, "Synchronisierung", kFirma, kRechnung, "Fehler : Status konnte nicht abgerufen werden", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "1");
            }
            // After a SqlException the default text and the error are still attached, so the
            // caller gets a result object for this vorgang in that case too.
            syncergebnis.StatusText = statusText;
            vorgang.ergebnis = syncergebnis;

            return vorgang;
        }
        /// <summary>
        /// Builds the text sent with SynchRechnung. It holds a count and, for each local
        /// vopRechnung row of the case, its kLaufnr and whether dGebucht holds a value. Example:
        /// row 7 with dGebucht set and row 8 without give &lt;count&gt;2&lt;/count&gt;, then
        /// kLaufnr 7 with gebucht True and kLaufnr 8 with false. A NULL dGebucht reads as an empty
        /// string and so gives "false". The whole text is passed through Core.StringBase64Encode.
        /// </summary>
        public string getRechnungSyncXML(syncVorgang vorgang)
        {
            //Test aller Rechnungen auf der Synchtabelle inkl Mandant und Firma
            string erg = "<xml version='1.0' encoding='utf-8'>";
            DataTable syncRechnung = dbconn.getSQLResults(@"
                use eazybusiness;

                select
                    kLaufnr,
                    dGebucht
                from
                    dbo.vopRechnung
                where
                    kMandant = " + vorgang.kMandant + @"
                    and kRechnung = " + vorgang.kRechnung + @"
                    and kFirma = " + vorgang.kFirma, false);
            // count is the number of rechnung elements that follow. With no local rows, only
            // <count>0</count> appears between the opening and closing tags.
            erg += "<count>" + syncRechnung.Rows.Count.ToString() + "</count>";
            foreach (DataRow row in syncRechnung.Rows)
            {
                string gebucht = row[1].ToString().Length > 0 ? "True" : "false";
                erg += "<rechnung><kLaufnr>" + row[0]?.ToString() + "</kLaufnr><gebucht>" + gebucht + "</gebucht></rechnung>";
            }
            erg += "</xml>";
            return Core.StringBase64Encode(erg);
        }
        /// <summary>
        /// Turns one invoice record from the service into a list of commands without running them.
        /// The list holds the vopRechnung insert, deletes of existing vopRechPos and vopRechDoc
        /// rows for the kLaufnr, the document insert when there is one, and one vopRechPos insert
        /// per position. On an exception, the error is logged and the list built so far is
        /// returned. A failure before the first Add, such as bad Base64 or a non-numeric key,
        /// yields an empty list, which doSynchRechnung counts as a data error.
        /// </summary>
        public System.Collections.Generic.List<SqlCommand> insertRechnung(syncDataRechnung rechnung, syncVorgang vorgang)
        {
            System.Collections.Generic.List<SqlCommand> commandList = new System.Collections.Generic.List<SqlCommand>();
            SqlCommand cmd;
            decimal ne_fUSt;
            decimal ne_fSumme;
            decimal ne_fZEGL;
            decimal ne_fZEVOP;
            decimal ne_fVorschuss;
            decimal ne_fValue;
            decimal ne_fAusgezahlt;
            DateTime ne_dDatum;
            // The date is expected as yyyyMMdd. A failed parse leaves DateTime.MinValue, and that
            // value is what gets stored in dErstellt.
            DateTime.TryParseExact(rechnung.dDatum, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out ne_dDatum);
            // Dots become commas, which are read the German way, so "19.00" parses as 19 under
            // any culture. A failed parse leaves 0.
            decimal.TryParse(rechnung.fUSt.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fUSt);
            decimal.TryParse(rechnung.fSumme.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fSumme);
            decimal.TryParse(rechnung.fZEGL.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fZEGL);
            decimal.TryParse(rechnung.fZEVOP.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fZEVOP);
            decimal.TryParse(rechnung.fVorschuss.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fVorschuss);
            decimal.TryParse(rechnung.fValue.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fValue);
            decimal.TryParse(rechnung.fAusgezahlt.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fAusgezahlt);

            string query = @"
                use eazybusiness

                insert into
                dbo.vopRechnung
                (
                    kMandant,
                    kFirma,
                    kRechnung,
                    kLaufnr,
                    nRechJahr,
                    nRechNr,
                    dErstellt,
                    fUSt,
                    fSumme,
                    cRechtext,
                    cName1,
                    cName2,
                    cStrasse,
                    cPLZ,
                    cOrt,
                    bDocument,
                    fZEGL,
                    fZEVOP,
                    fVorschuss,
                    fZahlbetrag,
                    fAusgezahlt,
                    cKommentar,
                    cRichtung,
                    cTransaktion
                )
                values
                (
                    @kMandant,
                    @kFirma,
                    @kRechnung,
                    @kLaufnr,
                    @nRechJahr,
                    @nRechNr,
                    @dErstellt,
                    @fUSt,
                    @fSumme,
                    @cRechtext,
                    @cName1,
                    @cName2,
                    @cStrasse,
                    @cPLZ,
                    @cOrt,
                    @bDocument,
                    @fZEGL,
                    @fZEVOP,
                    @fVorschuss,
                    @fZahlbetrag,
                    @fAusgezahlt,
                    @cKommentar,
                    @cRichtung,
                    @cTransaktion
                )";
            try
            {
                // The document arrives Base64-encoded. A decoded result of 10 bytes or fewer is
                // treated as no document. bDocument in vopRechnung itself is set to DBNull, and
                // the bytes go only to vopRechDoc.
                byte[] dokumentBytes = System.Convert.FromBase64String(rechnung.blob);
                byte[] dokument = (dokumentBytes.Length > 10) ? dokumentBytes : null;
                cmd = new SqlCommand(query);
                // Keys and numbers go through Convert.ToInt32, which throws on non-numeric text
                // and sends the method to its catch with whatever commands were added so far.
                cmd.Parameters.Add("@kMandant", SqlDbType.Int).Value = Convert.ToInt32(vorgang.kMandant);
                cmd.Parameters.Add("@kFirma", SqlDbType.Int).Value = Convert.ToInt32(vorgang.kFirma);
                cmd.Parameters.Add("@kRechnung", SqlDbType.Int).Value = Convert.ToInt32(vorgang.kRechnung);
                cmd.Parameters.Add("@kLaufnr", SqlDbType.Int).Value = Convert.ToInt32(rechnung.kLaufnr);
                cmd.Parameters.Add("@nRechJahr", SqlDbType.Int).Value = Convert.ToInt32(rechnung.nRechja);
                cmd.Parameters.Add("@nRechNr", SqlDbType.Int).Value = Convert.ToInt32(rechnung.nRechnr);
                // SqlDbType.Date keeps only the date part. DateTime.MinValue from a failed parse
                // still fits the range of the date type.
                cmd.Parameters.Add("@dErstellt", SqlDbType.Date).Value = ne_dDatum;
                cmd.Parameters.Add("@fUSt", SqlDbType.Decimal).Value = ne_fUSt;
                cmd.Parameters.Add("@fSumme", SqlDbType.Decimal).Value = ne_fSumme;
                // ADO.NET doesn't send a parameter whose Value is null, so null strings are
                // swapped for DBNull.Value to store NULL instead of failing on a missing
                // parameter.
                cmd.Parameters.Add("@cRechtext", SqlDbType.VarChar).Value = (object)rechnung.cRechtext ?? DBNull.Value;
                cmd.Parameters.Add("@cName1", SqlDbType.VarChar).Value = (object)rechnung.cName1 ?? DBNull.Value;
                cmd.Parameters.Add("@cName2", SqlDbType.VarChar).Value = (object)rechnung.cName2 ?? DBNull.Value;
                cmd.Parameters.Add("@cStrasse", SqlDbType.VarChar).Value = (object)rechnung.cStrasse ?? DBNull.Value;
                cmd.Parameters.Add("@cPLZ", SqlDbType.VarChar).Value = (object)rechnung.cPLZ ?? DBNull.Value;
                cmd.Parameters.Add("@cOrt", SqlDbType.VarChar).Value = (object)rechnung.cOrt ?? DBNull.Value;
                cmd.Parameters.Add("@bDocument", SqlDbType.VarBinary).Value = DBNull.Value;
                cmd.Parameters.Add("@fZEGL", SqlDbType.Decimal).Value = ne_fZEGL;
                cmd.Parameters.Add("@fZEVOP", SqlDbType.Decimal).Value = ne_fZEVOP;
                cmd.Parameters.Add("@fVorschuss", SqlDbType.Decimal).Value = ne_fVorschuss;
                cmd.Parameters.Add("@fZahlbetrag", SqlDbType.Decimal).Value = ne_fValue;
                cmd.Parameters.Add("@fAusgezahlt", SqlDbType.Decimal).Value = ne_fAusgezahlt;
                cmd.Parameters.Add("@cKommentar", SqlDbType.VarChar).Value = (object)rechnung.ckommentar ?? DBNull.Value;
                cmd.Parameters.Add("@cRichtung", SqlDbType.VarChar).Value = (object)rechnung.cRichtung ?? DBNull.Value;
                cmd.Parameters.Add("@cTransaktion", SqlDbType.VarChar).Value = (object)rechnung.cTransaktion ?? DBNull.Value;
                commandList.Add(cmd);
                // Positions and the document of this kLaufnr are deleted before the new ones are
                // added, so a resent record replaces them instead of piling up duplicates. The
                // vopRechnung row itself is a plain insert.
                commandList.Add(
                    new SqlCommand()
                    {
                        CommandText = @"
                            use eazybusiness;

                            delete from
                                dbo.vopRechPos
                            where
                                kLaufnr = @kLaufnr",
                        Parameters = { new SqlParameter("@kLaufnr", SqlDbType.Int) { Value = Convert.ToInt32(rechnung.kLaufnr) } }
                    });
                commandList.Add(
                    new SqlCommand()
                    {
                        CommandText = @"
                            use eazybusiness;

                            delete from
                                dbo.vopRechDoc
                            where
                                kLaufnr = @kLaufnr",
                        Parameters = { new SqlParameter("@kLaufnr", SqlDbType.Int) { Value = Convert.ToInt32(rechnung.kLaufnr) } }
                    });
                // Only a document over 10 bytes gets an insert. Otherwise the delete above leaves
                // the kLaufnr without any vopRechDoc row.
                if (dokument != null)
                {
                    SqlCommand newDocumentInsert = new SqlCommand(@"
                        use eazybusiness

                        insert into
                            dbo.vopRechDoc
                        (
                            kLaufnr,
                            bDocument
                        )
                        values
                        (
                            @kLaufnr,
                            @bDocument
                        )");
                    newDocumentInsert.Parameters.Add("@kLaufnr", SqlDbType.Int).Value = Convert.ToInt32(rechnung.kLaufnr);
                    newDocumentInsert.Parameters.Add("@bDocument", SqlDbType.VarBinary).Value = dokument;
                    commandList.Add(newDocumentInsert);
                }
                // Each position's amounts go through the same comma parse as the invoice totals,
                // falling back to zero on failure. A null rechnung.rechpos throws here and ends
                // the method in its catch.
                foreach (syncDataRechnungRechpos rechPos in rechnung.rechpos)
                {
                    decimal ne_fMinGeb;
                    decimal ne_fMaxGeb;
                    decimal ne_fGebuehr;
                    decimal ne_fGeb1;
                    decimal.TryParse(rechPos.fMingeb.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fMinGeb);
                    decimal.TryParse(rechPos.fMaxgeb.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fMaxGeb);
                    decimal.TryParse(rechPos.fGebuehr.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fGebuehr);
                    decimal.TryParse(rechPos.fGebuehr1.Replace('.', ','), NumberStyles.Number, Common.Constants.DefaultCultureInfo, out ne_fGeb1);
                    SqlCommand newpos = new SqlCommand(@"
                        use eazybusiness;

                        insert into
                            dbo.vopRechPos
                        (
                        kLaufnr,
                        nZNR,
                        nArtzeile,
                        fMingeb,
                        fMaxgeb,
                        cGebText,
                        fGebuehr,
                        fGebuehr1
                        )
                        values
                        (
                            @kLaufnr,
                            @nZNR,
                            @nArtzeile,
                            @fMingeb,
                            @fMaxgeb,
                            @cGebText,
                            @fGebuehr,
                            @fGebuehr1
                        )");
                    // Every position uses the invoice's kLaufnr, which ties it to the vopRechnung
                    // row and to the vopRechPos delete queued above.
                    newpos.Parameters.Add("@kLaufnr", SqlDbType.Int).Value = Convert.ToInt32(rechnung.kLaufnr);
                    newpos.Parameters.Add("@nZNR", SqlDbType.Int).Value = Convert.ToInt32(rechPos.nZNR);
                    newpos.Parameters.Add("@nArtzeile", SqlDbType.Int).Value = Convert.ToInt32(rechPos.nArtzeile);
                    newpos.Parameters.Add("@fMingeb", SqlDbType.Decimal).Value = ne_fMinGeb;
                    newpos.Parameters.Add("@fMaxgeb", SqlDbType.Decimal).Value = ne_fMaxGeb;
                    newpos.Parameters.Add("@cGebText", SqlDbType.VarChar).Value = (object)rechPos.cGebtext ?? DBNull.Value;
                    newpos.Parameters.Add("@fGebuehr", SqlDbType.Decimal).Value = ne_fGebuehr;
                    newpos.Parameters.Add("@fGebuehr1", SqlDbType.Decimal).Value = ne_fGeb1;
                    commandList.Add(newpos);
                }
            }
            catch (Exception ex)
            {
                this.dbconn.logExceptions(ex, false, "InsertRechnung", "0");
            }
            return commandList;
        }
        /// <summary>
        /// Pulls status and invoice records for one case. It sends the local list from
        /// getRechnungSyncXML, and when Error is "success" it decodes the Base64 answer and
        /// deserializes it as syncData. The first getStatus entry is applied through
        /// updateVOPStatusXML, and each record in daten.rechnung becomes a command list for
        /// dbconn.insertCommandListTransaction. Failures set vorgang.ergebnis.error, with a message
        /// that tells apart an XML problem, a service error text and an unreachable server.
        /// </summary>
        public syncVorgang doSynchRechnung(syncVorgang vorgang)
        {
            vorgang.rechnung = new rechnungSync();
            try
            {
                vopLoginClass user = userClass.belmefenLoginData[vorgang.kFirma];
                DebitConnectCore.ws.VOPservice newSyncRechnung = new ws.VOPservice();
                DebitConnectCore.ws.ResponseRechnung syncRechnung = newSyncRechnung.SynchRechnung(user.user, user.authCode, vorgang.kRechnung, getRechnungSyncXML(vorgang));
                // Any other Error value puts syncRechnung.ErrorMsg into the result message and
                // leaves local data untouched.
                if (syncRechnung.Error == "success")
                {
                    Byte[] b = System.Convert.FromBase64String(syncRechnung.synch);

                    try
                    {
                        // The decoded bytes must form XML that fits syncData. A deserialize
                        // failure lands in the inner catch and is reported as an XML error.
                        XmlSerializer ser = new XmlSerializer(typeof(syncData));
                        MemoryStream memStream = new MemoryStream(b);
                        syncData daten = (syncData)ser.Deserialize(memStream);
                        if (daten.getStatus != null)
                        {
                            // Only getStatus[0] is applied; any further entries in the array are
                            // not read.
                            vorgang = updateVOPStatusXML(vorgang, daten.getStatus[0]);
                        }
                        //Set Rechnung
                        if (Convert.ToInt32(daten.count) > 0)
                        {
                            // counter takes the service's count, not the number of records
                            // processed. With a count of 0 or less, the records in daten.rechnung
                            // are not touched.
                            vorgang.rechnung.counter = Convert.ToInt32(daten.count);
                            foreach (syncDataRechnung rechnung in daten.rechnung)
                            {
                                System.Collections.Generic.List<SqlCommand> commandlist = this.insertRechnung(rechnung, vorgang);
                                if (commandlist.Count == 0)
                                {
                                    // dataError counts records whose conversion produced no
                                    // commands at all, for example after a Base64 or key
                                    // conversion failure in insertRechnung.
                                    vorgang.rechnung.dataError++;
                                }
                                else
                                {
                                    if (!dbconn.insertCommandListTransaction(commandlist, "RGSYNCHRO"))
                                    {
                                        vorgang.rechnung.inserted++;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        this.dbconn.logExceptions(ex, false, "SyncRechnung", "0");
                        vorgang.ergebnis.error.isError = true;
                        vorgang.ergebnis.error.errMsg = "Fehler bei der Synchronisierung XML-Error";
                    }
                }
                else
                {
                    vorgang.ergebnis.error.isError = true;
                    vorgang.ergebnis.error.errMsg = "Fehler bei der Synchronisierung " + syncRechnung.ErrorMsg;
                }
            }
            catch (Exception ex)
            {
                this.dbconn.logExceptions(ex, false, "SyncRechnung", "0");
                vorgang.ergebnis.error.isError = true;
                vorgang.ergebnis.error.errMsg = "Fehler bei der Synchronisierung Server Offline";
            }
            return vorgang;
        }

        /// <summary>
        /// Calls upload.sperreKunde for a case whose customer isn't blocked yet (nSperre "0") when
        /// both userClass.sperreAb and userClass.Sperre are above 0. Status 55 counts as level 1
        /// and 95 as level 2, and the call is made only when that level reaches sperreAb. Example:
        /// sperreAb 2 triggers on status 95 but not on 55, while sperreAb 1 triggers on both.
        /// Non-numeric settings throw and are dropped by the empty catch.
        /// </summary>
        public void getChangeSperreMahnserviceInkasso(syncVorgang input)
        {
            try
            {
                if (input.nSperre == "0" && Convert.ToInt32(userClass.sperreAb) > 0 && Convert.ToInt32(userClass.Sperre) > 0)
                {
                    if (input.vopStatusBefore == "55" || input.vopStatusBefore == "95")
                    {
                        int mahnSperre = input.vopStatusBefore == "55" ? 1 : 2;
                        if (mahnSperre >= Convert.ToInt32(userClass.sperreAb))
                        {
                            upload newSperre = new upload();
                            newSperre.sperreKunde(Convert.ToInt32(input.kRechnung), Convert.ToInt32(userClass.Sperre), mahnSperre);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Full sync of one case, in this order: customer block check, push of local changes, then
        /// pull of the service status and invoices.
        /// </summary>
        public syncVorgang getSyncStatus(syncVorgang input)
        {

            try
            {
                vopLoginClass user = userClass.belmefenLoginData[input.kFirma];
                getChangeSperreMahnserviceInkasso(input);
                // vopStatusBefore, read by the block check above, is the status that getSyncList
                // loaded. doSynchRechnung writes the new status only afterwards, so the check sees
                // the value from before this run.
                getChange(Convert.ToInt32(input.kMandant), Convert.ToInt32(input.kFirma), Convert.ToInt32(input.kRechnung));
                input = doSynchRechnung(input);

            }
            catch (Exception ex)
            {
                this.dbconn.logExceptions(ex, false, "Sync", "0");
            }

            return input;
        }
        /// <summary>
        /// Clears due Mahnstopp entries listed in vopResetMahnstopp for userClass.mandID whose
        /// dReset lies before a cutoff built from today's date. A column 3 value of "1" resets
        /// through tools.mahnstopp.auftrag, and any other value through tools.mahnstopp.kunde.
        /// Columns 1 and 2 are passed along as the identifiers.
        /// </summary>
        public void ResetMahnstoppViaSynch()
        {
            // Runs on the thread started by getSyncList, and all exceptions are swallowed. An
            // unhandled exception on a thread started this way would end the process.
            try
            {
                var query = @"
                    use eazybusiness;

                    select
                        *
                    from
                        dbo.vopResetMahnstopp
                    where
                        kMandant = {0}
                        and dReset < convert(datetime, '{1}', 104)";

                DataTable resets = dbconn.getSQLResults(string.Format(query, userClass.mandID, DateTime.Now.ToString("yyyy-dd-MM 23:59:59")), false);
                foreach (DataRow resetrow in resets.Rows)
                {
                    if (resetrow[3].ToString() == "1")
                    {
                        tools.setzeMahnstopp(tools.mahnstopp.auftrag, 0, false, DateTime.Now, resetrow[1].ToString(), resetrow[2].ToString());
                    }
                    else
                    {
                        tools.setzeMahnstopp(tools.mahnstopp.kunde, 0, false, DateTime.Now, resetrow[1].ToString(), resetrow[2].ToString());
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Moves settled cases to nVOPStatus 1000, keeps the previous status in oldnVOPStatus and
        /// calls upload.EntsperreKunde with kRechnung and nSperre. Does nothing when
        /// userClass.clearLevel is 0 or less. There are two passes. The first covers cases in
        /// status 59 or 99 whose balance is at most 0.01 and whose lastLeaBack lies between 0 and
        /// clearLevel days ago. The second covers cases in status 39 whose balance is exactly 0.
        /// </summary>
        public void BereinigeErledigte()
        {
            if (userClass.clearLevel > 0)
            {
                SqlConnection conn = new SqlConnection(stringbuilder());
                SqlCommand command = new SqlCommand();
                command.Connection = conn;
                conn.Open();
                // The balance is fWert − fZahlung − fGutschrift + fGutschein, rounded to two
                // places. For example, 100 − 80 − 20 + 0 = 0 qualifies, while 100 − 80 − 19.98 =
                // 0.02 doesn't. lastLeaBack is compared as a number against the cutoff in yyyyMMdd
                // form, so with clearLevel 30 only non-zero values before the date 30 days back
                // are chosen. Slots {0} to {9} are userClass.mandDB, {10} is the cutoff and {11}
                // is userClass.mandID.
                command.CommandText = string.Format(@"
                    use eazybusiness

                    select
                        eazybusiness.dbo.vopAuftrag.kRechnung,
                        eazybusiness.dbo.vopAuftrag.kMandant,
                        eazybusiness.dbo.vopAuftrag.kFirma,
                        eazybusiness.dbo.vopAuftrag.cKundenNr,
                        eazybusiness.dbo.vopAuftrag.cRechnungsNr,
                        eazybusiness.dbo.vopAuftrag.nSperre,
                        eazybusiness.dbo.vopAuftrag.nVOPStatus
                    from
                        dbo.vopAuftrag
                        left join eazybusiness.dbo.vopStatus
                            on eazybusiness.dbo.vopstatus.kFirma = eazybusiness.dbo.vopAuftrag.kFirma
                            and eazybusiness.dbo.vopstatus.kMandant = eazybusiness.dbo.vopAuftrag.kMandant
                            and eazybusiness.dbo.vopstatus.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung
                        left outer join {0}.Verkauf.tAuftragRechnung as auftrag_rechnung
                            on dbo.vopAuftrag.kRechnung = auftrag_rechnung.kRechnung
                        left join {1}.dbo.tbestellung
                            on {2}.dbo.tbestellung.kBestellung = auftrag_rechnung.kAuftrag
                        left join {3}.dbo.vBestellungEckDaten
                            on {4}.dbo.vBestellungEckDaten.kBestellung = {5}.dbo.tBestellung.kBestellung
                    where
                        nVOPStatus in (59, 99)
                        and cast(round({6}.dbo.vBestellungEckDaten.fWert
                                     - {7}.dbo.vBestellungEckDaten.fZahlung
                                     - {8}.dbo.vBestellungEckDaten.fGutschrift
                                     + {9}.dbo.vBestellungEckDaten.fGutschein,2) as decimal(28,2)) <= 0.01
                        and eazybusiness.dbo.vopstatus.lastLeaBack > 0
                        and eazybusiness.dbo.vopstatus.lastLeaBack < {10}
                        and eazybusiness.dbo.vopAuftrag.kMandant = {11}",
                                            userClass.mandDB, userClass.mandDB, userClass.mandDB,
                                            userClass.mandDB, userClass.mandDB, userClass.mandDB,
                                            userClass.mandDB, userClass.mandDB, userClass.mandDB,
                                            userClass.mandDB, DateTime.Now.AddDays(-userClass.clearLevel).ToString("yyyyMMdd"), userClass.mandID);
                // newUpl is created once and used for every EntsperreKunde call in both passes.
                SqlDataReader reader = command.ExecuteReader();
                upload newUpl = new upload();
                while (reader.Read())
                {
                    // oldnVOPStatus receives the status from column 6, which is 59 or 99 in this
                    // pass, before nVOPStatus becomes 1000. The key values come from columns 0 to
                    // 2 of the same row.
                    dbconn.insertSQL(String.Format(@"
                        use eazybusiness;

                        update
                            dbo.vopAuftrag
                        set
                            nVOPStatus = 1000,
                            oldnVOPStatus = {0}
                        where
                            kRechnung = {1}
                            and kMandant = {2}
                            and kFirma = {3}", reader[6], reader[0], reader[1], reader[2]));
                    // EntsperreKunde receives kRechnung from column 0 and nSperre from column 5 of
                    // the selected row.
                    newUpl.EntsperreKunde(Convert.ToInt32(reader[0].ToString()), Convert.ToInt32(reader[5].ToString()));
                }
                reader.Close();
                conn.Close();
                // The second pass runs in the mandant database through use {0}. It needs status 39
                // and a balance of exactly 0.00 after rounding, and it stores 39 as oldnVOPStatus.
                // kFirma for the update comes from column 3.
                foreach (DataRow row in dbconn.getSQLResults(String.Format(@"
                    use {0}

                    select
                        dbo.tRechnung.kRechnung,
                        eazybusiness.dbo.vopAuftrag.nSperre,
                        eazybusiness.dbo.vopAuftrag.nVOPStatus,
                        eazybusiness.dbo.vopAuftrag.kFirma
                    from
                        eazybusiness.dbo.vopAuftrag
                        left join dbo.tRechnung
                            on dbo.vopAuftrag.kRechnung = dbo.tRechnung.kRechnung
                            and dbo.vopAuftrag.kMandant = {1}
                        left join dbo.vBestellungEckDaten
                            on dbo.vBestellungEckDaten.kBestellung = dbo.trechnung.tBestellung_kBestellung
                    where
                        eazybusiness.dbo.vopAuftrag.kMandant = {1}
                        and eazybusiness.dbo.vopAuftrag.nVOPStatus = 39
                        and cast(round(dbo.vBestellungEckDaten.fWert
                                     - dbo.vBestellungEckDaten.fZahlung
                                     - dbo.vBestellungEckDaten.fGutschrift
                                     + dbo.vBestellungEckDaten.fGutschein,2) as decimal(28,2)) = 0", userClass.mandDB, userClass.mandID), false).Rows)
                {
                    dbconn.insertSQL(String.Format(@"
                        use eazybusiness;

                        update
                            dbo.vopAuftrag
                        set
                            nVOPStatus = 1000,
                            oldnVOPStatus = 39
                        where
                            kRechnung = {0}
                            and kMandant = {1}
                            and kFirma = {2}", row[0], userClass.mandID, row[3]));
                    newUpl.EntsperreKunde(Convert.ToInt32(row[0].ToString()), Convert.ToInt32(row[1].ToString()));
                }
            }
        }
        /// <summary>
        /// Returns the cases to sync and starts ResetMahnstoppViaSynch on a separate thread without
        /// waiting for it, so the reset runs alongside the list query and the syncs that follow.
        /// </summary>
        public List<syncVorgang> getSyncList()
        {
            //reset mahnstopp
            Thread resetThread = new Thread(ResetMahnstoppViaSynch);
            resetThread.Start();
            List<syncVorgang> returnList = new List<syncVorgang>();
            SqlConnection myConnection = new SqlConnection(stringbuilder());
            SqlCommand command = new SqlCommand();
            command.Connection = myConnection;
            myConnection.Open();

            string query = "";
            // demoLogin limits the list to cases in status 55 or 95 that are stored under kMandant
            // 0 and kFirma 0 in vopStatus.
            if (userClass.demoLogin)
            {
                query = @"
                    use eazybusiness

                    select
                        dbo.vopStatus.kRechnung,
                        dbo.vopStatus.kMandant,
                        dbo.vopStatus.kFirma,
                        cKundenNr,
                        cRechnungsNr,
                        dbo.vopStatus.nErledigt,
                        dbo.vopAuftrag.nVOPStatus,
                        dbo.vopAuftrag.nSperre,
                        dbo.vopAuftrag.cName,
                        dbo.vopAuftrag.cVorname
                    from
                        dbo.vopAuftrag
                        left join dbo.vopStatus
                            on dbo.vopStatus.kRechnung = dbo.vopAuftrag.kRechnung
                            and dbo.vopAuftrag.kFirma = dbo.vopstatus.kFirma
                            and dbo.vopAuftrag.kMandant = dbo.vopStatus.kMandant
                    where
                        nVOPStatus in (55, 95)
                        and dbo.vopStatus.kMandant = 0
                        and dbo.vopStatus.kFirma = 0";
            }
            else
            {
                // Two parts are joined with union all. The first holds cases in status 55 or 95 of
                // userClass.mandID. The second holds cases in 59 or 99 that still have a balance
                // above 0 (same formula as in BereinigeErledigte) or whose lastLeaBack is 0. The
                // first part takes kFirma from vopStatus and the second from vopAuftrag. Slots {0}
                // and {11} are userClass.mandID, and {1} to {10} are userClass.mandDB.
                query = string.Format(@"
                    use eazybusiness

                    select
                        dbo.vopStatus.kRechnung,
                        dbo.vopStatus.kMandant,
                        dbo.vopStatus.kFirma,
                        cKundenNr,
                        cRechnungsNr,
                        dbo.vopStatus.nErledigt,
                        dbo.vopAuftrag.nVOPStatus,
                        dbo.vopAuftrag.nSperre,
                        dbo.vopAuftrag.cName,
                        dbo.vopAuftrag.cVorname
                    from
                        dbo.vopAuftrag
                        left join dbo.vopStatus
                            on dbo.vopStatus.kRechnung = dbo.vopAuftrag.kRechnung
                            and dbo.vopAuftrag.kFirma = dbo.vopstatus.kFirma
                            and dbo.vopAuftrag.kMandant = dbo.vopStatus.kMandant
                    where
                        nVOPStatus in (55, 95)
                        and dbo.vopAuftrag.kMandant = {0}

                    union all

                    select
                        dbo.vopStatus.kRechnung,
                        dbo.vopStatus.kMandant,
                        vopAuftrag.kFirma,
                        cKundenNr,
                        cRechnungsNr,
                        dbo.vopStatus.nErledigt,
                        dbo.vopAuftrag.nVOPStatus,
                        dbo.vopAuftrag.nSperre,
                        dbo.vopAuftrag.cName,
                        dbo.vopAuftrag.cVorname
                    from
                        dbo.vopAuftrag
                        left join dbo.vopStatus
                            on dbo.vopStatus.kRechnung = dbo.vopAuftrag.kRechnung
                            and dbo.vopAuftrag.kFirma = dbo.vopstatus.kFirma
                            and dbo.vopAuftrag.kMandant = dbo.vopStatus.kMandant
                        left outer join {1}.Verkauf.tAuftragRechnung as auftrag_rechnung
                            on dbo.vopAuftrag.kRechnung = auftrag_rechnung.kRechnung
                        left join {2}.dbo.tbestellung
                            on {3}.dbo.tbestellung.kBestellung = auftrag_rechnung.kAuftrag
                        left join {4}.dbo.vBestellungEckDaten
                            on {5}.dbo.vBestellungEckDaten.kBestellung = {6}.dbo.tBestellung.kBestellung
                    where
                        nVOPStatus in (59, 99)
                        and (cast(round({7}.dbo.vBestellungEckDaten.fWert
                                      - {8}.dbo.vBestellungEckDaten.fZahlung
                                      - {9}.dbo.vBestellungEckDaten.fGutschrift
                                      + {10}.dbo.vBestellungEckDaten.fGutschein, 2) as decimal(28,2)) > 0
                          or dbo.vopStatus.lastLeaBack = 0)
                        and dbo.vopAuftrag.kMandant = {11}",
                                                                userClass.mandID, userClass.mandDB, userClass.mandDB,
                                                                userClass.mandDB, userClass.mandDB, userClass.mandDB,
                                                                userClass.mandDB, userClass.mandDB, userClass.mandDB,
                                                                userClass.mandDB, userClass.mandDB, userClass.mandID);
            }
            // Each row becomes a syncVorgang that holds only text values. getSyncStatus converts
            // kMandant, kFirma and kRechnung to int when it calls getChange.
            command.CommandText = query;
            SqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                syncVorgang newvorg = new syncVorgang();
                newvorg.kRechnung = reader[0].ToString();
                newvorg.kMandant = reader[1].ToString();
                newvorg.kFirma = reader[2].ToString();
                newvorg.cKundenNr = reader[3].ToString();
                newvorg.cRechnungsNr = reader[4].ToString();
                // nErledigt "0" becomes 0. Any other text, including the empty string from a case
                // without a vopStatus row, becomes 1.
                newvorg.erledigtVorSync = reader[5].ToString() == "0" ? 0 : 1;
                newvorg.vopStatusBefore = reader[6].ToString();
                newvorg.nSperre = reader[7].ToString();
                newvorg.cName = reader[8].ToString();
                newvorg.cVorname = reader[9].ToString();
                returnList.Add(newvorg);
            }
            reader.Close();
            myConnection.Close();
            return returnList;
        }
    }
}
