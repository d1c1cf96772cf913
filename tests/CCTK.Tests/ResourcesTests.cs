using Xunit;

namespace CCTK.Tests
{
    /// <summary>
    /// The program's strings, which App.rm reads through CCTK.Properties.Resources.
    /// </summary>
    public class ResourcesTests
    {
        [Fact]
        public void ResourceManager_FindsEmbeddedStrings()
        {
            // Option and the popups compare values against the literal "Not Specified".
            Assert.Equal("Not Specified", CCTK.Properties.Resources.ResourceManager.GetString("L_NotSpecified"));
        }
    }
}
