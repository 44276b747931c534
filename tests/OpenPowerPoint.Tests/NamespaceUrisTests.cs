/*
 * Checks that NamespaceUris.pres_groups yields the expected identifier, a braced GUID string.
 */
using Xunit;

namespace OpenPowerPoint.Tests
{
    public class NamespaceUrisTests
    {
        [Fact]
        public void SectionsExtensionUriComesFromTheResource()
        {
            Assert.Equal("{521415D9-36F7-43E2-AB2F-B90AF26B5E84}", NamespaceUris.pres_groups);
        }
    }
}
