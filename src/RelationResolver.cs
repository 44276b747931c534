/*
 * Hands out sequential relationship ids ("rId1", "rId2", …) and slide ids (256, 257, …) for
 * saving. It also finds slide and slide master parts in a presentation from their numeric ids. The
 * counters are static and shared by every caller, so StartRelationStack restarts both sequences
 * before a fresh save.
 */
using DocumentFormat.OpenXml.Packaging;
namespace OpenPowerPoint
{
    static class RelationResolver
    {
        /// <summary>
        /// Starts at 255 because the value is incremented before it is returned, so the first id
        /// after a reset is 256.
        /// </summary>
        static uint _slides = 255;
        static int _relations = 0;
        public static void StartRelationStack()
        {
            _slides = 255;
            _relations = 0;
        }

        public static string GetNextRelationId()
        {
            _relations++;
            return "rId" + _relations;
        }

        public static uint GetNextSlideId()
        {
            _slides++;
            return _slides;
        }

        public static SlidePart GetSlideById(uint id, PresentationPart presentation)
        {
            string reference = null;

            // Linear scan where the first matching id wins; if nothing matches, the method returns
            // null.
            foreach (var element in presentation.Presentation.SlideIdList)
            {
                var slide = (DocumentFormat.OpenXml.Presentation.SlideId)element;
                if (slide.Id == id)
                {
                    reference = slide.RelationshipId;
                    break;
                }
            }
            if (reference == null)
            {
                return null;
            }

            // The cast throws InvalidCastException if the related part is not a SlidePart.
            return (SlidePart)presentation.GetPartById(reference);
        }

        public static SlideMasterPart GetSlideMasterById(uint id, PresentationPart presentation)
        {
            string reference = null;

            foreach (var element in presentation.Presentation.SlideMasterIdList)
            {
                var master = (DocumentFormat.OpenXml.Presentation.SlideMasterId)element;
                if (master.Id == id)
                {
                    reference = master.RelationshipId;
                    break;
                }
            }
            if (reference == null)
            {
                return null;
            }

            return (SlideMasterPart)presentation.GetPartById(reference);
        }
    }
}
