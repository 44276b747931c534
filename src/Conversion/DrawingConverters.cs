/*
 * Converts Open XML drawing underline values into WPF text decorations. Only Single maps to an
 * underline; every other value, None included, gives an empty decoration collection.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace OpenPowerPoint.Conversion
{
    internal static class DrawingConverters
    {
        public static TextDecorationCollection UnderlineToWpf(DocumentFormat.OpenXml.Drawing.TextUnderlineValues underline)
        {
            switch (underline)
            {
                case DocumentFormat.OpenXml.Drawing.TextUnderlineValues.Single:
                    return TextDecorations.Underline;
                default:
                    return new TextDecorationCollection();
            }
        }
    }
}
