/*
 * A slide layout reads its shapes and title from a layout part's common slide data through
 * BaseSlide; it adds no state of its own.
 */
using DocumentFormat.OpenXml.Packaging;
using DOC = DocumentFormat.OpenXml;
using System.Windows;

namespace OpenPowerPoint.Slides
{
    public class SlideLayout : BaseSlide
    {
        public static SlideLayout Load(SlideLayoutPart part)
        {
            var layout = new SlideLayout();
            layout.LoadCommonSlideData(part.SlideLayout.CommonSlideData);
            return layout;
        }
    }
}
