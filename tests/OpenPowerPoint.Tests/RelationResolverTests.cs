/*
 * Checks RelationResolver, which is called statically. The first test shows that its relationship
 * and slide id counters carry on between calls until StartRelationStack restarts them. The second
 * test builds a presentation whose id lists point at relationship ids, then looks slides and
 * masters up by their numeric ids.
 */
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using Xunit;

namespace OpenPowerPoint.Tests
{
    public class RelationResolverTests
    {
        [Fact]
        public void IdsStartAgainAfterStartRelationStack()
        {
            // The counters are advanced first, so the values checked below can only come from the
            // restart.
            RelationResolver.GetNextRelationId();
            RelationResolver.GetNextSlideId();
            RelationResolver.StartRelationStack();

            Assert.Equal("rId1", RelationResolver.GetNextRelationId());
            Assert.Equal("rId2", RelationResolver.GetNextRelationId());
            // After the restart, slide ids begin again at 256 and relationship ids at rId1.
            Assert.Equal(256u, RelationResolver.GetNextSlideId());
            Assert.Equal(257u, RelationResolver.GetNextSlideId());
        }

        [Fact]
        public void FindsSlidesAndMastersByTheirIds()
        {
            using (var stream = new MemoryStream())
            using (var document = PresentationDocument.Create(stream, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                var part = document.AddPresentationPart();
                // Master 2147483648 points at rId1, and slides 256 and 257 at rId2 and rId3; the
                // parts are added under those same relationship ids.
                part.Presentation = new DocumentFormat.OpenXml.Presentation.Presentation(
                    new SlideMasterIdList(new SlideMasterId() { Id = 2147483648u, RelationshipId = "rId1" }),
                    new SlideIdList(new SlideId() { Id = 256u, RelationshipId = "rId2" }, new SlideId() { Id = 257u, RelationshipId = "rId3" }));
                var master = part.AddNewPart<SlideMasterPart>("rId1");
                part.AddNewPart<SlidePart>("rId2");
                var slide = part.AddNewPart<SlidePart>("rId3");

                // 257 resolves through rId3 to the second slide part; 258 is not listed, so the
                // lookup gives null.
                Assert.Same(slide, RelationResolver.GetSlideById(257, part));
                Assert.Null(RelationResolver.GetSlideById(258, part));
                Assert.Same(master, RelationResolver.GetSlideMasterById(2147483648u, part));
                // Master lookup searches only the master list, so 256, a slide id, gives null.
                Assert.Null(RelationResolver.GetSlideMasterById(256, part));
            }
        }
    }
}
