/*
 * Builds small packages in memory from hand-written core and extended property XML, reads them
 * through Properties.Load, and checks how each element turns into a typed value. Strings map
 * directly, and creators, keywords and categories are split on semicolons. Counts and revision are
 * parsed as numbers, dates as DateTime, TotalTime as minutes, AppVersion as a major and minor
 * version, and DocSecurity as flags. Other tests check what an absent element gives and that
 * non-numeric text throws.
 */
using System;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using Extended = DocumentFormat.OpenXml.ExtendedProperties;

namespace OpenPowerPoint.Tests
{
    public class PropertiesTests
    {
        /// <summary>
        /// Opens the core root with the cp, dc, dcterms and xsi prefixes that the test fragments
        /// use; Load appends the fragment and the closing tag.
        /// </summary>
        const string CoreStart = "<cp:coreProperties xmlns:cp=\"http://schemas.openxmlformats.org/package/2006/metadata/core-properties\""
            + " xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:dcterms=\"http://purl.org/dc/terms/\""
            + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">";
        /// <summary>
        /// Declares the default namespace, so the unprefixed elements in the fragments, such as
        /// Company, belong to the extended properties schema.
        /// </summary>
        const string ExtendedStart = "<Properties xmlns=\"http://schemas.openxmlformats.org/officeDocument/2006/extended-properties\">";

        /// <summary>
        /// Builds a package in memory with a core properties part holding the given XML and an
        /// extended properties part, and loads both as the presentation loader does.
        /// </summary>
        static Properties Load(string core, string extended)
        {
            using (var stream = new MemoryStream())
            using (var document = PresentationDocument.Create(stream, PresentationDocumentType.Presentation))
            {
                var corePart = document.AddCoreFilePropertiesPart();
                // The core part is written as raw XML through its stream, while the extended part
                // gets a typed Properties element built from its XML string; UTF8Encoding(false)
                // writes no byte order mark.
                using (var writer = new StreamWriter(corePart.GetStream(FileMode.Create), new UTF8Encoding(false)))
                {
                    writer.Write(CoreStart + core + "</cp:coreProperties>");
                }
                document.AddExtendedFilePropertiesPart().Properties = new Extended.Properties(ExtendedStart + extended + "</Properties>");

                // Reading happens inside the using blocks, before the document and stream are
                // disposed.
                return Properties.Load(document.CoreFilePropertiesPart, document.ExtendedFilePropertiesPart.Properties);
            }
        }

        [Fact]
        public void LoadReadsCoreAndExtendedProperties()
        {
            // Each list field holds a single value without a semicolon, so each is expected to
            // come back as a one-element array.
            var p = Load(
                "<dc:title>Quarterly</dc:title><dc:subject>Sales</dc:subject><dc:creator>Ann</dc:creator>"
                + "<dc:description>Figures</dc:description><cp:keywords>q3</cp:keywords><cp:lastModifiedBy>Bob</cp:lastModifiedBy>"
                + "<cp:revision>7</cp:revision><cp:lastPrinted>2020-03-04T05:06:07Z</cp:lastPrinted><cp:category>Report</cp:category>"
                + "<cp:contentStatus>Draft</cp:contentStatus>"
                + "<dcterms:created xsi:type=\"dcterms:W3CDTF\">2020-01-02T03:04:05Z</dcterms:created>"
                + "<dcterms:modified xsi:type=\"dcterms:W3CDTF\">2020-02-03T04:05:06Z</dcterms:modified>",
                "<Company>Acme</Company><Words>40</Words><Characters>200</Characters><PresentationFormat>Widescreen</PresentationFormat>"
                + "<Lines>12</Lines><Paragraphs>9</Paragraphs><Slides>5</Slides><Notes>2</Notes><TotalTime>30</TotalTime>"
                + "<HiddenSlides>1</HiddenSlides><MMClips>3</MMClips><ScaleCrop>true</ScaleCrop><LinksUpToDate>true</LinksUpToDate>"
                + "<CharactersWithSpaces>240</CharactersWithSpaces><SharedDoc>true</SharedDoc><HyperlinkBase>http://example.org/</HyperlinkBase>"
                + "<HyperlinksChanged>true</HyperlinksChanged><Application>Office</Application><AppVersion>16.0000</AppVersion>"
                + "<DocSecurity>4</DocSecurity>");

            Assert.Equal("Quarterly", p.Title);
            Assert.Equal("Sales", p.Subject);
            Assert.Equal(new[] { "Ann" }, p.Creators);
            Assert.Equal("Figures", p.Description);
            Assert.Equal(new[] { "q3" }, p.Keywords);
            Assert.Equal("Bob", p.LastModifiedBy);
            Assert.Equal(7, p.Revision);
            // DateTime equality compares ticks only, so these checks depend on the clock time of
            // the Z timestamps and not on the Kind that Load gives them.
            Assert.Equal(new DateTime(2020, 3, 4, 5, 6, 7), p.LastPrinted);
            Assert.Equal(new[] { "Report" }, p.Categories);
            Assert.Equal("Draft", p.ContentStatus);
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), p.Created);
            Assert.Equal(new DateTime(2020, 2, 3, 4, 5, 6), p.Modified);

            Assert.Equal("Acme", p.Company);
            Assert.Equal(40, p.Words);
            Assert.Equal(200, p.Characters);
            // CharactersWithSpaces is read into CharactersInclSpaces, and MMClips below into
            // Clips.
            Assert.Equal(240, p.CharactersInclSpaces);
            Assert.Equal("Widescreen", p.PresentationFormat);
            Assert.Equal(12, p.Lines);
            Assert.Equal(9, p.Paragraphs);
            Assert.Equal(5, p.Slides);
            Assert.Equal(2, p.Notes);
            Assert.Equal(1, p.HiddenSlides);
            Assert.Equal(3, p.Clips);
            // TotalTime is a count of minutes: 30 becomes a 30-minute TimeSpan.
            Assert.Equal(TimeSpan.FromMinutes(30), p.TimeEdited);
            Assert.True(p.ScaleCrop);
            Assert.True(p.LinksUpToDate);
            Assert.True(p.SharedDocument);
            Assert.True(p.HyperlinksChanged);
            Assert.Equal("http://example.org/", p.HyperlinkBase);
            Assert.Equal("Office", p.Application);
            // "16.0000" splits into two parts, giving major 16 and minor 0.
            Assert.Equal(16, p.Version.Major);
            Assert.Equal(0, p.Version.Minor);
            // DocSecurity 4 is read as the single flag ReadOnlyForced.
            Assert.Equal(Properties.ESecurity.ReadOnlyForced, p.DocumentSecurity);
        }

        [Fact]
        public void CreatorsKeywordsAndCategoriesSplitOnSemicolons()
        {
            // The extended fragment is empty here; only the split behaviour of the core lists is
            // under test.
            var p = Load("<dc:creator>Ann;Bob</dc:creator><cp:keywords>a;b;c</cp:keywords><cp:category></cp:category>", "");

            Assert.Equal(new[] { "Ann", "Bob" }, p.Creators);
            Assert.Equal(new[] { "a", "b", "c" }, p.Keywords);
            // An empty category element yields one empty string, as splitting an empty string
            // does, and not an empty array.
            Assert.Equal(new[] { "" }, p.Categories);
        }

        [Theory]
        [InlineData("14.0000", 14, 0)]
        [InlineData("1.2.3", 1, 0)]
        public void VersionTakesMinorOnlyFromTwoParts(string text, int major, int minor)
        {
            var p = Load("", "<AppVersion>" + text + "</AppVersion>");

            Assert.Equal(major, p.Version.Major);
            Assert.Equal(minor, p.Version.Minor);
        }

        [Fact]
        public void BooleansTimeAndSecurityFlags()
        {
            // LinksUpToDate written as "1" is expected to read as true, like the word true.
            var p = Load("", "<TotalTime>90</TotalTime><ScaleCrop>false</ScaleCrop><LinksUpToDate>1</LinksUpToDate>"
                + "<SharedDoc>false</SharedDoc><HyperlinksChanged>false</HyperlinksChanged><DocSecurity>3</DocSecurity>");

            // 90 minutes comes out as one hour and thirty minutes.
            Assert.Equal(new TimeSpan(1, 30, 0), p.TimeEdited);
            Assert.False(p.ScaleCrop);
            Assert.True(p.LinksUpToDate);
            Assert.False(p.SharedDocument);
            Assert.False(p.HyperlinksChanged);
            // DocSecurity is a set of bits: 3 is read as Password combined with
            // ReadOnlyRecommended.
            Assert.Equal(Properties.ESecurity.Password | Properties.ESecurity.ReadOnlyRecommended, p.DocumentSecurity);
        }

        [Fact]
        public void AbsentElementsGiveZeroEmptyOrFalse()
        {
            var p = Load("", "");

            Assert.Equal(0, p.Characters);
            Assert.Equal(0, p.Slides);
            Assert.Equal(0, p.Clips);
            // Missing extended strings come back as empty strings, while the missing core Title
            // and Creators below stay null.
            Assert.Equal("", p.Application);
            Assert.Equal("", p.Company);
            Assert.Equal("", p.HyperlinkBase);
            Assert.Equal("", p.PresentationFormat);
            Assert.Equal(0, p.Version.Major);
            Assert.Equal(0, p.Version.Minor);
            Assert.Equal(Properties.ESecurity.NoSecurity, p.DocumentSecurity);
            Assert.False(p.LinksUpToDate);
            Assert.False(p.ScaleCrop);
            Assert.Equal(TimeSpan.Zero, p.TimeEdited);
            Assert.Null(p.Title);
            Assert.Null(p.Creators);
        }

        [Fact]
        public void MalformedNumberThrowsFormatException()
        {
            // Non-numeric text in a counted extended element, or in the core revision, makes Load
            // throw FormatException instead of falling back to zero.
            Assert.Throws<FormatException>(() => Load("", "<Characters>many</Characters>"));
            Assert.Throws<FormatException>(() => Load("<cp:revision>seven</cp:revision>", ""));
        }
    }
}
