using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    public class BuildSmokeTests
    {
        [Fact]
        public void EmbeddedSchemasAreFound()
        {
            Assert.NotNull(GeneralUtilities.getResourceAsStream("SecureDataOrganizerApp.Schema.SecureDataRecordsSchema.xsd"));
        }
    }
}
