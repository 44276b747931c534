using Xunit;

namespace OpenPowerPoint.Tests
{
    public class NamespaceUrisTests
    {
        [Fact]
        public void SectionsExtensionUriComesFromTheResource()
        {
            Assert.Equal("http://schemas.microsoft.com/office/powerpoint/2010/main", NamespaceUris.pres_groups);
        }
    }
}
