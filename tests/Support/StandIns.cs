using System.Globalization;
using System.Threading;
using Xunit;

namespace DebitConnect.Tests.Support
{
    /// <summary>
    /// [Collection("StandIns")]: the SQL Server and service stand-ins, shared by every test that
    /// uses the program's settings and session (they are global, so these tests run one at a time).
    /// </summary>
    [CollectionDefinition("StandIns")]
    public sealed class StandInsCollection : ICollectionFixture<SqlServerFixture>, ICollectionFixture<ServicesFixture>
    {
    }

    /// <summary>
    /// A test on the stand-ins, starting from the freshly seeded databases, run in the German
    /// culture the programs set at their start.
    /// </summary>
    [Collection("StandIns")]
    public abstract class StandInTest
    {
        protected StandInTest(SqlServerFixture sqlServer)
        {
            sqlServer.Reset();
            CultureInfo.DefaultThreadCurrentCulture = Common.Constants.DefaultCultureInfo;
            Thread.CurrentThread.CurrentCulture = Common.Constants.DefaultCultureInfo;
        }
    }
}
