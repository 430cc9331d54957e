using DebitConnect.Tests.Support;
using TELVORIX;
using Xunit;

namespace DebitConnect.Tests
{
    public class MainFormViewTests : StandInTest
    {
        public MainFormViewTests(SqlServerFixture sqlServer) : base(sqlServer)
        {
        }

        [Fact]
        public void ReminderProposals_ListTheOpenOverdueInvoicesNotHandedOver()
        {
            using (var host = new MainFormHost())
            {
                host.Open(MainForm.Actions.ZahlungsErinnerungVor);

                Assert.True(host.List.Items.Count > 0);
            }
        }
    }
}
