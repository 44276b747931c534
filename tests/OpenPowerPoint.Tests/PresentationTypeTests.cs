using System;
using DocumentFormat.OpenXml;
using Xunit;

namespace OpenPowerPoint.Tests
{
    public class PresentationTypeTests
    {
        /// <summary>
        /// Loading and saving cast between the two enums, so each value has to name the same type.
        /// </summary>
        [Fact]
        public void CastsToTheDocumentTypeOfTheSameName()
        {
            foreach (PresentationDocumentType type in Enum.GetValues(typeof(PresentationDocumentType)))
            {
                Assert.Equal(type.ToString().Replace("MacroEnabled", "Macro"), ((Presentation.PresentationType)type).ToString());
            }
        }
    }
}
