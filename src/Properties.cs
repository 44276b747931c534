/*
 * Loads a presentation's document metadata into WPF dependency properties. Load first copies
 * counts, strings, flags and edit time from the already parsed extended properties. It then opens
 * the core properties part as raw XML, and LoadXml walks its elements to fill title, creators,
 * keywords, revision and dates. Absent extended values become 0, empty strings or false, while
 * absent core values keep the registered defaults such as null and DateTime.MinValue. Being a
 * DependencyObject, each instance belongs to the thread that created it.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;
using System.Windows;
using System.IO;

namespace OpenPowerPoint
{
    /// <summary>
    /// Instances are normally built by Load; an instance created directly leaves every property at
    /// its registered default.
    /// </summary>
    public class Properties : DependencyObject
    {
        /// <summary>
        /// Both arguments must be non-null, because properties is dereferenced for every field and
        /// fileProperties is opened as a stream. Any conversion error propagates out of Load, and
        /// no partly filled object is returned.
        /// </summary>
        public static Properties Load(
            DocumentFormat.OpenXml.Packaging.CoreFilePropertiesPart fileProperties,
            DocumentFormat.OpenXml.ExtendedProperties.Properties properties)
        {
            // Creating the object here ties it to the calling thread; getting or setting its
            // values from another thread throws InvalidOperationException.
            Properties prop = new Properties();
            // Each count element is optional. When it is present, its text goes through
            // Convert.ToInt32, so "1234" gives 1234, text with letters throws FormatException, and
            // a value above 2147483647 throws OverflowException.
            prop.Characters = properties.Characters == null ? 0 :
                Convert.ToInt32(properties.Characters.Text);
            prop.CharactersInclSpaces = properties.CharactersWithSpaces == null ? 0 :
                Convert.ToInt32(properties.CharactersWithSpaces.Text);
            prop.Words = properties.Words == null ? 0 :
                Convert.ToInt32(properties.Words.Text);
            prop.Paragraphs = properties.Paragraphs == null ? 0 :
                Convert.ToInt32(properties.Paragraphs.Text);
            prop.Lines = properties.Lines == null ? 0 :
                Convert.ToInt32(properties.Lines.Text);
            // Slides and HiddenSlides are read separately, so the hidden count is neither
            // subtracted from the total nor checked against it.
            prop.Slides = properties.Slides == null ? 0 :
                Convert.ToInt32(properties.Slides.Text);
            prop.HiddenSlides = properties.HiddenSlides == null ? 0 :
                Convert.ToInt32(properties.HiddenSlides.Text);
            prop.Notes = properties.Notes == null ? 0 :
                Convert.ToInt32(properties.Notes.Text);
            // The MultimediaClips element is stored under the shorter name Clips.
            prop.Clips = properties.MultimediaClips == null ? 0 :
                Convert.ToInt32(properties.MultimediaClips.Text);
            // Missing text elements from the extended part become an empty string rather than
            // null, unlike the core values that LoadXml fills.
            prop.Application = properties.Application == null ? "" :
                properties.Application.Text;
            // The version text is split on '.', and its first part becomes Major; Minor is read
            // only when the split yields exactly two parts. For example, "16.0000" has upper bound
            // 1, so it gives Major 16 and Minor 0. "12" has upper bound 0, so Minor stays 0. A
            // missing element gives 0.0, the same as the registered default.
            prop.Version = properties.ApplicationVersion == null ? new SVersion { Major = 0, Minor = 0 } : new SVersion
            {
                Major = Convert.ToInt32(properties.ApplicationVersion.Text.Split('.')[0]),
                Minor = (properties.ApplicationVersion.Text.Split('.').GetUpperBound(0) == 1) ?
                Convert.ToInt32(properties.ApplicationVersion.Text.Split('.')[1]) : 0
            };
            prop.Company = properties.Company == null ? "" : properties.Company.Text;
            // The integer is cast straight to ESecurity without a range check, so "3" yields a
            // value with both the Password and ReadOnlyRecommended bits set even though no named
            // member equals 3.
            prop.DocumentSecurity = (ESecurity)(properties.DocumentSecurity == null ? 0 :
                Convert.ToInt32(properties.DocumentSecurity.Text));
            // xsd:boolean writes false as "false" or "0"; any other value counts as true.
            prop.LinksUpToDate = (properties.LinksUpToDate != null && properties.LinksUpToDate.Text != "false" && properties.LinksUpToDate.Text != "0");
            // A missing SharedDocument element counts as false, as do missing HyperlinksChanged
            // and ScaleCrop elements below.
            prop.SharedDocument = (properties.SharedDocument != null && properties.SharedDocument.Text != "false" && properties.SharedDocument.Text != "0");
            // HyperlinkBase is kept as raw text and is not parsed as a URI.
            prop.HyperlinkBase = properties.HyperlinkBase == null ? "" : properties.HyperlinkBase.Text;
            prop.HyperlinksChanged = (properties.HyperlinksChanged != null && properties.HyperlinksChanged.Text != "false" && properties.HyperlinksChanged.Text != "0");
            // PresentationFormat is stored as free text, with an empty string when the element is
            // missing.
            prop.PresentationFormat = properties.PresentationFormat == null ? "" : properties.PresentationFormat.Text;
            prop.ScaleCrop = (properties.ScaleCrop != null && properties.ScaleCrop.Text != "false" && properties.ScaleCrop.Text != "0");
            // TotalTime is taken as whole minutes, because this TimeSpan constructor takes hours,
            // minutes and seconds. So "90" becomes 1 hour 30 minutes, and a missing element
            // becomes zero.
            prop.TimeEdited = properties.TotalTime != null ? new TimeSpan(0,
                Convert.ToInt32(properties.TotalTime.Text), 0) 
                : new TimeSpan(0, 0, 0);
            // The core part is read as raw XML rather than through a typed model. The stream and
            // the reader are both disposed when the block ends, even if parsing throws.
            using (Stream stream = fileProperties.GetStream(FileMode.OpenOrCreate))
            using (XmlTextReader reader = new XmlTextReader(stream))
            {
                // Both reader settings must be in place before the first Read inside LoadXml. With
                // Prohibit, any DTD in the part makes the reader throw XmlException instead of
                // processing it.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                // A null resolver means no external entities or documents are fetched during
                // reading.
                reader.XmlResolver = null;
                // LoadXml runs after the extended values are set and writes only core properties,
                // so the two sources never overwrite each other.
                prop.LoadXml(reader);
            }
            // The returned object is fully populated; no further call is needed before its
            // properties are read.
            return prop;
        }
        /// <summary>
        /// Scans forward to the cp:coreProperties element, then reads its descendants until the
        /// matching end tag. If the same child element appears twice, the later value overwrites
        /// the earlier one.
        /// </summary>
        private void LoadXml(XmlTextReader reader)
        {
            while (reader.Read())
            {
                // Names are compared as lowercased prefixed text, so matching depends on the part
                // using the cp, dc and dcterms prefixes; namespace URIs are never checked.
                if (reader.Name.ToLower() == "cp:coreproperties")
                {
                    while (reader.Read())
                    {
                        // Breaking here returns to the outer loop, which keeps reading to the end
                        // of the stream.
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name.ToLower() == "cp:coreproperties")
                            break;
                        else if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Each case advances one node into the element's content and takes
                            // reader.Value; for an element written with plain text inside, that
                            // node is the text node.
                            switch (reader.Name.ToLower())
                            {
                                case "dc:title":
                                    reader.Read();
                                    this.Title = reader.Value;
                                    break;
                                case "dc:subject":
                                    reader.Read();
                                    this.Subject = reader.Value;
                                    break;
                                case "dc:creator":
                                    reader.Read();
                                    // The creator text is split on ';' with no trimming or
                                    // empty-entry removal. "A;B" gives two entries, "A; B" keeps
                                    // the leading space on B, and empty text gives one empty
                                    // string.
                                    this.Creators = new ObservableCollection<string>(reader.Value.Split(';'));
                                    break;
                                case "dc:description":
                                    reader.Read();
                                    this.Description = reader.Value;
                                    break;
                                case "cp:keywords":
                                    reader.Read();
                                    // Keywords use the same ';' split as creators, so a trailing
                                    // ';' adds an empty last entry.
                                    this.Keywords = new ObservableCollection<string>(reader.Value.Split(';'));
                                    break;
                                case "cp:lastmodifiedby":
                                    reader.Read();
                                    // LastModifiedBy is kept as a single string and, unlike
                                    // dc:creator, is not split on ';'.
                                    this.LastModifiedBy = reader.Value;
                                    break;
                                case "cp:revision":
                                    reader.Read();
                                    // The revision text must be a base-10 integer in int range;
                                    // otherwise Convert.ToInt32 throws and Load fails.
                                    this.Revision = Convert.ToInt32(reader.Value);
                                    break;
                                case "cp:lastprinted":
                                    reader.Read();
                                    // Dates are parsed exactly against the pattern: date, 'T',
                                    // time to the second, then 'Z'. A value with fractional
                                    // seconds or a numeric offset throws FormatException. The null
                                    // provider means the current culture's format info is used.
                                    this.LastPrinted = DateTime.ParseExact(reader.Value, "yyyy-MM-ddTHH:mm:ssZ", null);
                                    break;
                                case "cp:category":
                                    reader.Read();
                                    // Category text is split on ';' into a fresh collection, which
                                    // replaces any earlier one.
                                    this.Categories = new ObservableCollection<string>(reader.Value.Split(';'));
                                    break;
                                case "cp:contentstatus":
                                    reader.Read();
                                    this.ContentStatus = reader.Value;
                                    break;
                                case "dcterms:created":
                                    reader.Read();
                                    // Created and Modified use the same exact pattern as
                                    // LastPrinted; when absent, they stay at DateTime.MinValue.
                                    this.Created = DateTime.ParseExact(reader.Value, "yyyy-MM-ddTHH:mm:ssZ", null);
                                    break;
                                case "dcterms:modified":
                                    reader.Read();
                                    this.Modified = DateTime.ParseExact(reader.Value, "yyyy-MM-ddTHH:mm:ssZ", null);
                                    break;
                            }
                        }
                    }
                }
            }
        }
        public enum ESecurity
        {
            NoSecurity = 0x0,
            Password = 0x1,
            ReadOnlyRecommended = 0x2,
            ReadOnlyForced = 0x4,
            /// <summary>
            /// Locked is the highest bit, so all named members combined reach at most 15.
            /// </summary>
            Locked = 0x0008
        }

        #region Fields
        /// <summary>
        /// Each registration names the CLR wrapper below and must be unique for this owner type,
        /// because registering the same name twice throws ArgumentException. The default applies
        /// until SetValue is called.
        /// </summary>
        public static readonly DependencyProperty ApplicationProperty = DependencyProperty.Register("Application",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        /// <summary>
        /// Collection properties default to null. A collection object given as the metadata default
        /// would be one instance shared by every Properties object.
        /// </summary>
        public static readonly DependencyProperty CategoriesProperty = DependencyProperty.Register("Categories",
                                                                        typeof(ObservableCollection<string>),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        /// <summary>
        /// The default must match the registered type: a boxed int 0 is accepted, while 0.0 here
        /// would make registration throw.
        /// </summary>
        public static readonly DependencyProperty CharactersProperty = DependencyProperty.Register("Characters",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty CharactersInclSpacesProperty = DependencyProperty.Register("CharactersInclSpaces",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty ClipsProperty = DependencyProperty.Register("Clips",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty CompanyProperty = DependencyProperty.Register("Company",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        public static readonly DependencyProperty ContentStatusProperty = DependencyProperty.Register("ContentStatus",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        /// <summary>
        /// DateTime defaults are DateTime.MinValue, which is what Created reports when the core
        /// part has no dcterms:created element.
        /// </summary>
        public static readonly DependencyProperty CreatedProperty = DependencyProperty.Register("Created",
                                                                        typeof(DateTime),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(default(DateTime)));
        public static readonly DependencyProperty CreatorsProperty = DependencyProperty.Register("Creators",
                                                                        typeof(ObservableCollection<string>),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        public static readonly DependencyProperty DocumentSecurityProperty = DependencyProperty.Register("DocumentSecurity",
                                                                        typeof(ESecurity),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(ESecurity.NoSecurity));
        public static readonly DependencyProperty HiddenSlidesProperty = DependencyProperty.Register("HiddenSlides",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty HyperlinkBaseProperty = DependencyProperty.Register("HyperlinkBase",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        /// <summary>
        /// Boolean flags default to false, the same result Load produces for a missing element.
        /// </summary>
        public static readonly DependencyProperty HyperlinksChangedProperty = DependencyProperty.Register("HyperlinksChanged",
                                                                        typeof(bool),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(false));
        public static readonly DependencyProperty HyperlinksProperty = DependencyProperty.Register("Hyperlinks",
                                                                        typeof(ObservableCollection<string>),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        public static readonly DependencyProperty KeywordsProperty = DependencyProperty.Register("Keywords",
                                                                        typeof(ObservableCollection<string>),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        public static readonly DependencyProperty LastModifiedByProperty = DependencyProperty.Register("LastModifiedBy",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        public static readonly DependencyProperty LastPrintedProperty = DependencyProperty.Register("LastPrinted",
                                                                        typeof(DateTime),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(default(DateTime)));
        public static readonly DependencyProperty LinesProperty = DependencyProperty.Register("Lines",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty LinksUpToDateProperty = DependencyProperty.Register("LinksUpToDate",
                                                                        typeof(bool),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(false));
        public static readonly DependencyProperty ModifiedProperty = DependencyProperty.Register("Modified",
                                                                        typeof(DateTime),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(default(DateTime)));
        public static readonly DependencyProperty NotesProperty = DependencyProperty.Register("Notes",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty ParagraphsProperty = DependencyProperty.Register("Paragraphs",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty PresentationFormatProperty = DependencyProperty.Register("PresentationFormat",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        public static readonly DependencyProperty RevisionProperty = DependencyProperty.Register("Revision",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty ScaleCropProperty = DependencyProperty.Register("ScaleCrop",
                                                                        typeof(bool),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(false));
        public static readonly DependencyProperty SharedDocumentProperty = DependencyProperty.Register("SharedDocument",
                                                                        typeof(bool),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(false));
        public static readonly DependencyProperty SlidesProperty = DependencyProperty.Register("Slides",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        public static readonly DependencyProperty SubjectProperty = DependencyProperty.Register("Subject",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        /// <summary>
        /// The TimeSpan default has zero length, equal to what Load stores for a missing TotalTime.
        /// </summary>
        public static readonly DependencyProperty TimeEditedProperty = DependencyProperty.Register("TimeEdited",
                                                                        typeof(TimeSpan),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(default(TimeSpan)));
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title",
                                                                        typeof(string),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(null));
        /// <summary>
        /// default(SVersion) has Major 0 and Minor 0.
        /// </summary>
        public static readonly DependencyProperty VersionProperty = DependencyProperty.Register("Version",
                                                                        typeof(SVersion),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(default(SVersion)));
        public static readonly DependencyProperty WordsProperty = DependencyProperty.Register("Words",
                                                                        typeof(int),
                                                                        typeof(Properties),
                                                                        new PropertyMetadata(0));
        #endregion Fields

        #region Properties
        /// <summary>
        /// Holds the extended properties' Application text, or an empty string after Load when it
        /// is absent.
        /// </summary>
        public string Application
        {
            get { return (string)GetValue(ApplicationProperty); }
            set { SetValue(ApplicationProperty, value); }
        }

        /// <summary>
        /// Filled from cp:category split on ';'; null if the core part has no such element.
        /// </summary>
        public ObservableCollection<string> Categories
        {
            get { return (ObservableCollection<string>)GetValue(CategoriesProperty); }
            set { SetValue(CategoriesProperty, value); }
        }

        /// <summary>
        /// Counts like this come from the extended part and read 0 when their element is absent.
        /// </summary>
        public int Characters
        {
            get { return (int)GetValue(CharactersProperty); }
            set { SetValue(CharactersProperty, value); }
        }

        public int CharactersInclSpaces
        {
            get { return (int)GetValue(CharactersInclSpacesProperty); }
            set { SetValue(CharactersInclSpacesProperty, value); }
        }

        public int Clips
        {
            get { return (int)GetValue(ClipsProperty); }
            set { SetValue(ClipsProperty, value); }
        }

        /// <summary>
        /// Load stores an empty string here when the Company element is missing.
        /// </summary>
        public string Company
        {
            get { return (string)GetValue(CompanyProperty); }
            set { SetValue(CompanyProperty, value); }
        }

        public string ContentStatus
        {
            get { return (string)GetValue(ContentStatusProperty); }
            set { SetValue(ContentStatusProperty, value); }
        }

        /// <summary>
        /// Set from dcterms:created; keeps DateTime.MinValue when the element is absent.
        /// </summary>
        public DateTime Created
        {
            get { return (DateTime)GetValue(CreatedProperty); }
            set { SetValue(CreatedProperty, value); }
        }

        /// <summary>
        /// Filled from dc:creator, with one entry per ';'-separated part.
        /// </summary>
        public ObservableCollection<string> Creators
        {
            get { return (ObservableCollection<string>)GetValue(CreatorsProperty); }
            set { SetValue(CreatorsProperty, value); }
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Any integer cast to ESecurity is accepted, because no coercion or validation callback is
        /// registered.
        /// </summary>
        public ESecurity DocumentSecurity
        {
            get { return (ESecurity)GetValue(DocumentSecurityProperty); }
            set { SetValue(DocumentSecurityProperty, value); }
        }

        public int HiddenSlides
        {
            get { return (int)GetValue(HiddenSlidesProperty); }
            set { SetValue(HiddenSlidesProperty, value); }
        }

        public string HyperlinkBase
        {
            get { return (string)GetValue(HyperlinkBaseProperty); }
            set { SetValue(HyperlinkBaseProperty, value); }
        }

        public bool HyperlinksChanged
        {
            get { return (bool)GetValue(HyperlinksChangedProperty); }
            set { SetValue(HyperlinksChangedProperty, value); }
        }

        public ObservableCollection<string> Hyperlinks
        {
            get { return (ObservableCollection<string>)GetValue(HyperlinksProperty); }
            set { SetValue(HyperlinksProperty, value); }
        }

        public ObservableCollection<string> Keywords
        {
            get { return (ObservableCollection<string>)GetValue(KeywordsProperty); }
            set { SetValue(KeywordsProperty, value); }
        }

        public string LastModifiedBy
        {
            get { return (string)GetValue(LastModifiedByProperty); }
            set { SetValue(LastModifiedByProperty, value); }
        }

        /// <summary>
        /// Set from cp:lastprinted in the exact date pattern; DateTime.MinValue if the element is
        /// absent.
        /// </summary>
        public DateTime LastPrinted
        {
            get { return (DateTime)GetValue(LastPrintedProperty); }
            set { SetValue(LastPrintedProperty, value); }
        }

        public int Lines
        {
            get { return (int)GetValue(LinesProperty); }
            set { SetValue(LinesProperty, value); }
        }

        /// <summary>
        /// True only when the element exists and its text is neither "false" nor "0".
        /// </summary>
        public bool LinksUpToDate
        {
            get { return (bool)GetValue(LinksUpToDateProperty); }
            set { SetValue(LinksUpToDateProperty, value); }
        }

        /// <summary>
        /// Set from dcterms:modified in the exact date pattern; DateTime.MinValue when absent.
        /// </summary>
        public DateTime Modified
        {
            get { return (DateTime)GetValue(ModifiedProperty); }
            set { SetValue(ModifiedProperty, value); }
        }

        public int Notes
        {
            get { return (int)GetValue(NotesProperty); }
            set { SetValue(NotesProperty, value); }
        }

        public int Paragraphs
        {
            get { return (int)GetValue(ParagraphsProperty); }
            set { SetValue(ParagraphsProperty, value); }
        }

        public string PresentationFormat
        {
            get { return (string)GetValue(PresentationFormatProperty); }
            set { SetValue(PresentationFormatProperty, value); }
        }

        /// <summary>
        /// Set from cp:revision; 0 when the element is absent.
        /// </summary>
        public int Revision
        {
            get { return (int)GetValue(RevisionProperty); }
            set { SetValue(RevisionProperty, value); }
        }

        public bool ScaleCrop
        {
            get { return (bool)GetValue(ScaleCropProperty); }
            set { SetValue(ScaleCropProperty, value); }
        }

        public bool SharedDocument
        {
            get { return (bool)GetValue(SharedDocumentProperty); }
            set { SetValue(SharedDocumentProperty, value); }
        }

        public int Slides
        {
            get { return (int)GetValue(SlidesProperty); }
            set { SetValue(SlidesProperty, value); }
        }

        public string Subject
        {
            get { return (string)GetValue(SubjectProperty); }
            set { SetValue(SubjectProperty, value); }
        }

        /// <summary>
        /// Built from whole minutes, so its seconds are always zero after Load.
        /// </summary>
        public TimeSpan TimeEdited
        {
            get { return (TimeSpan)GetValue(TimeEditedProperty); }
            set { SetValue(TimeEditedProperty, value); }
        }

        /// <summary>
        /// Set from dc:title; null when absent, unlike the empty-string values Load gives extended
        /// text elements.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// SVersion is a struct, so the getter returns a copy. Change Version by assigning a whole
        /// new SVersion, because assigning Version.Major directly does not compile.
        /// </summary>
        public SVersion Version
        {
            get { return (SVersion)GetValue(VersionProperty); }
            set { SetValue(VersionProperty, value); }
        }

        public int Words
        {
            get { return (int)GetValue(WordsProperty); }
            set { SetValue(WordsProperty, value); }
        }
        #endregion Properties

        /// <summary>
        /// A plain two-field version number; Minor is 0 whenever the source text did not split into
        /// exactly two parts.
        /// </summary>
        public struct SVersion
        {
            /// <summary>
            /// The first '.'-separated part of the application version; a non-numeric part makes
            /// Load throw FormatException.
            /// </summary>
            public int Major;
            public int Minor;
        }
    }
}
