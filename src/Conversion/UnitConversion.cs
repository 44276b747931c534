/*
 * Converts lengths and angles between units by fixed factors: 12700 EMU per point and 60000 units
 * per degree. The conversions to EMU truncate toward zero, so 1.5 pt gives 19050 EMU.
 */
namespace OpenPowerPoint.Conversion
{
    /// <summary>
    /// Static class containing functions to convert values in specific units to eachother.
    /// </summary>
    public static class UnitConversion
    {
        internal static long PtToEmu(double _pt)
        {
            return (long)(_pt * 12700);
        }
        internal static double EmuToPt(long _emu)
        {
            return ((float)_emu / 12700);
        }
        internal static double EmuToDegree(long _emu)
        {
            return ((float)_emu / 60000);
        }
        internal static long DegreeToEmu(double _degree)
        {
            return (long)(_degree * 60000);
        }
        /// <summary>
        /// Both centimetre conversions use the factor 72/2.54 (about 28.35), so a value of 72 gives
        /// 2.54 cm.
        /// </summary>
        public static double DxaToCm(double dxa)
        {
            return (dxa / (72.0 / 2.54));
        }
        public static double CmToDxa(double cm)
        {
            return (cm * (72.0 / 2.54));
        }
    }
}
