/*
 * Checks that the Configuration settings read back what they store through the registry values
 * behind Core.getRegKey and Core.setRegKey, including what they return for values that cannot be
 * read.
 */
using System;
using System.IO;
using DebitConnectCore;
using Xunit;

namespace DebitConnect.Tests
{
    [Collection("StandIns")]
    public class ConfigurationTests
    {
        [Fact]
        public void DocumentExportPath_IsStoredOnlyOnceItsFolderExists()
        {
            // The GUID makes the folder new, so the Directory.Exists check below only passes if
            // SetDocumentExportPath created it.
            var folder = Path.Combine(Path.GetTempPath(), "dc-export-" + Guid.NewGuid().ToString("N"));

            Assert.True(Configuration.SetDocumentExportPath(folder));

            Assert.True(Directory.Exists(folder));
            Assert.Equal(folder, Configuration.GetDocumentExportPath());
            Assert.Equal(folder, Core.getRegKey("documentExportPath"));
        }

        [Fact]
        public void UseCustomEmailField_ReadsBackWhatWasStored_AndUnreadableCountsAsFalse()
        {
            Configuration.SetUseCustomEmailField(true);
            Assert.True(Configuration.GetUseCustomEmailField());

            Configuration.SetUseCustomEmailField(false);
            Assert.False(Configuration.GetUseCustomEmailField());

            // Writing a string that is not a boolean straight into the key shows that the getter
            // returns false and does not throw.
            Core.setRegKey("ja", "useCustomEmailField");
            Assert.False(Configuration.GetUseCustomEmailField());
        }

        [Fact]
        public void CustomEmailFieldId_IsMinusOneWhileNoNumberIsStored()
        {
            // An empty stored value is reported as -1.
            Core.setRegKey("", "customEmailFieldId");
            Assert.Equal(-1, Configuration.GetCustomEmailFieldId());

            Configuration.SetCustomEmailFieldId(7);
            Assert.Equal(7, Configuration.GetCustomEmailFieldId());
        }
    }
}
