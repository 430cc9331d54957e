using System.Collections.Generic;
using System.Linq;
using DebitConnect.Tests.Support;
using DebitConnectCore;
using ServicesStandIn;
using TELVORIX._Klassen;
using Xunit;

namespace DebitConnect.Tests
{
    public class ServiceTests : StandInTest
    {
        private readonly ServicesFixture _services;

        public ServiceTests(SqlServerFixture sqlServer, ServicesFixture services) : base(sqlServer)
        {
            _services = services;
            // Fails the test early if init reports an error.
            Assert.False(new Core().config.init("Muster Handel", "1", 0, "admin", "admin").isError);
        }

        [Fact]
        public void MessageOfTheDay_ShowsWhatTheServiceHolds_AndKeepsTheNewestTimestamp()
        {
            _services.Server.SetMotd(new List<MotdMessage>
            {
                new MotdMessage { timestamp = "2026-12-10T09:00:00", caption = "Neu", text = "Wartung am Freitag" },
                new MotdMessage { timestamp = "2026-11-02T08:00:00", caption = "Alt", text = "Neue Version" }
            });
            // Cleared so that any stored timestamp comes from this Show call.
            Core.setRegKey("", "Motd.LastReadTime");

            new MessageOfTheDay().Show();

            // The newer timestamp is expected, although it is listed first.
            Assert.Equal("2026-12-10T09:00:00", Core.getRegKey("Motd.LastReadTime"));
        }

        [Fact]
        public void SyncStatus_PushesANewPaymentAndAChangedTotal_AndWritesBackTheStatusTheServiceAnswers()
        {
            var dbconn = new db();
            Assert.True(dbconn.insertSQL(@"use eazybusiness;
                insert into dbo.tZahlung (kBestellung, kRechnung, cName, dDatum, fBetrag, kBenutzer, kZahlungsart)
                values (10, 10, 'Überweisung', getdate(), 52.0, 1, 1)") > 0);
            // Single fails the test unless exactly one sync entry has invoice 10.
            var vorgang = new sync().getSyncList().Single(v => v.kRechnung == "10");

            var ergebnis = new sync().getSyncStatus(vorgang);

            Assert.False(ergebnis.ergebnis.error.isError);
            var change = _services.Server.Changes.Last(c => c.KRechnung == "10");
            Assert.Equal("Zahlung", change.Art);
            Assert.Equal("INSERT", change.Action);
            var offen = _services.Server.StatusOf(ServicesFixture.User, "10")["gsoffen"];
            var fOffen = dbconn.getSingleSQLResult("use eazybusiness; select fOffen from dbo.vopStatus where kMandant = 1 and kRechnung = 10");
            // The service's value is parsed with the invariant culture and the database string
            // with the current culture, since fOffen is written with a decimal comma.
            Assert.Equal(decimal.Parse(offen, System.Globalization.CultureInfo.InvariantCulture), decimal.Parse(fOffen));
            Assert.Equal("700,00", fOffen);

            // A changed total that the service refuses stays due, and goes out with the total once it is taken.
            Assert.True(dbconn.insertSQL("use eazybusiness; update Verkauf.tAuftragPosition set fVkNetto = 850.0 where kAuftragPosition = 10") > 0);
            // A wrong auth code makes the service refuse this sync; finally restores the code even
            // if getSyncStatus throws, so later syncs authenticate.
            _services.Server.Update(s => s.Accounts.Single(a => a.User == ServicesFixture.User).AuthCode = "gesperrt");
            try
            {
                new sync().getSyncStatus(vorgang);
            }
            finally
            {
                _services.Server.Update(s => s.Accounts.Single(a => a.User == ServicesFixture.User).AuthCode = ServicesFixture.AuthCode);
            }
            Assert.Equal("952,00", dbconn.getSingleSQLResult("use eazybusiness; select fwert from dbo.vopAuftrag where kMandant = 1 and kRechnung = 10"));

            new sync().getSyncStatus(vorgang);

            var rechnung = _services.Server.Changes.Last(c => c.KRechnung == "10" && c.Art == "Rechnung");
            Assert.Equal("1011,50", rechnung.Betrag);
            Assert.Equal("1011,50", dbconn.getSingleSQLResult("use eazybusiness; select fwert from dbo.vopAuftrag where kMandant = 1 and kRechnung = 10"));
        }
    }
}
