/*
 * Checks UnitConversion both ways: 12700 EMU per point (1.5 pt to 19050), 60000 per degree (90 to
 * 5400000), and 72 dxa to 2.54 cm, compared to ten decimal places.
 */
using OpenPowerPoint.Conversion;
using Xunit;

namespace OpenPowerPoint.Tests
{
    public class UnitConversionTests
    {
        [Fact]
        public void ConvertsPointsDegreesAndCentimetres()
        {
            Assert.Equal(19050, UnitConversion.PtToEmu(1.5));
            Assert.Equal(1.5, UnitConversion.EmuToPt(19050));
            Assert.Equal(90, UnitConversion.EmuToDegree(5400000));
            Assert.Equal(5400000, UnitConversion.DegreeToEmu(90));
            Assert.Equal(2.54, UnitConversion.DxaToCm(72), 10);
            Assert.Equal(72, UnitConversion.CmToDxa(2.54), 10);
        }
    }
}
