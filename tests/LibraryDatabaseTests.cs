/*
 * Runs library calls against the SQL Server fixture's seeded database. The constructor first sets
 * up the configuration for "Muster Handel". The tests then check three calls. One is the workflow
 * queue insert for a changed order. Another is sync().getSyncList, both under repeated calls and
 * against a tenant database the server does not hold.
 */
using System;
using System.Linq;
using DebitConnect.Tests.Support;
using DebitConnectCore;
using Xunit;

namespace DebitConnect.Tests
{
    public class LibraryDatabaseTests : StandInTest
    {
        public LibraryDatabaseTests(SqlServerFixture sqlServer) : base(sqlServer)
        {
            // The isError check stops a test at once if setting up the configuration fails.
            Assert.False(new Core().config.init("Muster Handel", "1", 0, "admin", "admin").isError);
        }

        [Fact]
        public void WorkflowQueue_GetsOneRowPerWorkflowOfTheOrderChangedEvent()
        {
            var dbconn = new db();
            // Counting first shows that the rows read below were added by this call and were not
            // already in the seed.
            var before = Convert.ToInt32(dbconn.getSingleSQLResult("use eazybusiness; select count(*) from dbo.tWorkflowQueue where kObjektPk = 7"));

            new workFlowQueue().insertWorkFlowAuftragGeandert(7);

            var rows = dbconn.getSQLResults("use eazybusiness; select kWorkflow, nEvent, kBenutzer, nStatus from dbo.tWorkflowQueue where kObjektPk = 7 order by kWorkflow", false);
            Assert.Equal(0, before);
            // One call adds two rows, one for workflow 3 and one for workflow 4, each with event
            // 3, the current userID and status 1.
            Assert.Equal(new[] { "3", "4" }, rows.Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()));
            Assert.All(rows.Rows.Cast<System.Data.DataRow>(), r =>
            {
                Assert.Equal("3", r[1].ToString());
                Assert.Equal(userClass.userID, r[2].ToString());
                Assert.Equal("1", r[3].ToString());
            });
        }

        [Fact]
        public void SyncList_HoldsTheRunningCasesAndTheFinishedOnesStillOpen()
        {
            var cases = new sync().getSyncList();

            Assert.Equal(new[] { "10", "12", "13" }, cases.Select(c => c.kRechnung).OrderBy(k => k));
            Assert.Equal("55", cases.Single(c => c.kRechnung == "10").vopStatusBefore);
            Assert.Equal("1", cases.Single(c => c.kRechnung == "12").nSperre);
        }

        [Fact]
        public void SyncList_FindsTheServerOfTheSettings_WhileItsResetThreadReadsThemToo()
        {
            // Three hundred calls give the settings-reset thread named in the test many chances to
            // overlap with a call, and every call must still find all three cases.
            for (var i = 0; i < 300; i++)
            {
                Assert.Equal(3, new sync().getSyncList().Count);
            }
        }

        [Fact]
        public void SyncList_OnATenantDatabaseTheServerDoesNotHold_ThrowsItsSqlException()
        {
            var mandDB = userClass.mandDB;
            // mandDB is static, so the finally block must put it back, or later tests would query
            // the missing database too.
            userClass.mandDB = "Mandant_fehlt";
            try
            {
                var error = Assert.Throws<System.Data.SqlClient.SqlException>(() => new sync().getSyncList());
                Assert.Contains("Mandant_fehlt", error.Message);
            }
            finally
            {
                userClass.mandDB = mandDB;
            }
        }
    }
}
