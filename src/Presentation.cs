/*
 * Holds an Open XML presentation as WPF dependency properties: slide groups (sections), slide
 * masters, a thumbnail with its image type, the document type, the file path and file properties.
 * LoadPresentation opens a package read-only and fills these through LoadContent. Save builds a
 * new package from them by calling Save on each master and then each group, and calls Saved on
 * each once the package is closed. Slides are addressed by one index running across the groups in
 * order. Change handlers, hooked when the group and master lists are assigned, keep at least one
 * of each and revert slide master or layout changes that don't fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Office2010.PowerPoint;
using DocumentFormat.OpenXml.Presentation;

namespace OpenPowerPoint
{
    public class Presentation : DependencyObject
    {
        /// <summary>
        /// Opens the file read-only and loads its content. Filename is set only after loading, so
        /// the parameterless Save writes back to this path. This overload does not read file
        /// properties.
        /// </summary>
        public static Presentation LoadPresentation(string filename)
        {
            Presentation p = new Presentation();

            using (PresentationDocument document = PresentationDocument.Open(filename, false))
            {
                LoadContent(document, ref p);
            }

            p.Filename = filename;
            return p;
        }

        /// <summary>
        /// Stream overload: reads document properties as well, when the file has both property
        /// parts, but leaves Filename empty, so the parameterless Save throws until a path is given.
        /// </summary>
        public static Presentation LoadPresentation(Stream file)
        {
            Presentation p = new Presentation();

            using (PresentationDocument document = PresentationDocument.Open(file, false))
            {
                LoadContent(document, ref p);

                // Both property parts must exist; otherwise FileProperties stays null.
                if (document.CoreFilePropertiesPart != null && document.ExtendedFilePropertiesPart != null)
                    p.FileProperties = Properties.Load(document.CoreFilePropertiesPart, document.ExtendedFilePropertiesPart.Properties);
            }

            return p;
        }

        /// <summary>
        /// Adds the loaded masters and groups behind the default entries the constructor created,
        /// then removes those entries, then reads the thumbnail and document type.
        /// </summary>
        private static void LoadContent(PresentationDocument doc, ref Presentation presentation)
        {
            PresentationPart presentationPart = doc.PresentationPart;

            // Load Masters
            if (presentationPart != null)
            {
                // Masters are appended in part order, behind the constructor's default master at
                // index 0.
                for (int count = presentationPart.SlideMasterParts.Count(), i = 0; i < count; i++)
                {
                    presentation.SlideMasters.Add(Slides.SlideMaster.Load(presentationPart.SlideMasterParts.ElementAt(i)));
                }

                // A missing extension list or a missing sections extension makes First throw
                // ArgumentNullException or InvalidOperationException; both fall back to a single
                // "default" group.
                try
                {
                    // Finds the extension whose Uri equals NamespaceUris.pres_groups and takes its
                    // SectionList; each Section becomes one SlideGroup.
                    SectionList sectionsList =
                        presentationPart.Presentation.PresentationExtensionList
                        .First(x => ((PresentationExtension)x).Uri == NamespaceUris.pres_groups)
                        .GetFirstChild<SectionList>();

                    for (int i = 0; i < sectionsList.Count(); i++)
                    {
                        presentation.Groups.Add(Slides.SlideGroup.Load((Section)sectionsList.ElementAt(i), presentationPart));
                    }

                    // An extension with an empty SectionList falls back to one "default" group
                    // holding every slide part, just as when the extension is missing.
                    if (!sectionsList.Any())
                    {
                        presentation.Groups.Add(Slides.SlideGroup.Load("default", presentationPart.SlideParts));
                    }
                }
                catch (Exception e) when (e is ArgumentNullException || e is InvalidOperationException)
                {
                    presentation.Groups.Add(Slides.SlideGroup.Load("default", presentationPart.SlideParts));
                }

                //Remove default values
                presentation.Groups.RemoveAt(0);
                // The default master is removed only after the loaded masters are in the list.
                // OnSlideMasterPropertyChanged throws ListNotClearable on a "remove" while the
                // list holds a single master, and the group handler does the same for groups.
                presentation.SlideMasters.RemoveAt(0);
            }

            // Load Thumbnail
            if (doc.GetPartsOfType<ThumbnailPart>().Any())
            {
                // Only the first thumbnail part is read, and its stream is rewound before
                // decoding.
                Stream stream = doc.GetPartsOfType<ThumbnailPart>().ElementAt(0).GetStream();
                stream.Seek(0, SeekOrigin.Begin);

                // Maps the part's content type to ImageType. Any other type leaves ThumbnailType
                // unchanged, which is Jpeg by default from its metadata.
                switch (doc.GetPartsOfType<ThumbnailPart>().ElementAt(0).ContentType)
                {
                    case "image/jpeg":
                        presentation.ThumbnailType = ImageType.Jpeg;
                        break;
                    case "image/png":
                        presentation.ThumbnailType = ImageType.Png;
                        break;
                    case "image/tiff":
                        presentation.ThumbnailType = ImageType.Tiff;
                        break;
                    case "image/bmp":
                        presentation.ThumbnailType = ImageType.Bmp;
                        break;
                    default:

                        break;
                }

                presentation.Thumbnail = new BitmapImage();
                presentation.Thumbnail.BeginInit();
                presentation.Thumbnail.StreamSource = stream;
                // OnLoad decodes the whole image during EndInit, so the stream can be closed right
                // after.
                presentation.Thumbnail.CacheOption = BitmapCacheOption.OnLoad;
                presentation.Thumbnail.EndInit();
                stream.Close();
            }

            presentation.Type = (PresentationType)doc.DocumentType;
        }

        /// <summary>
        /// Saves to Filename, the path the presentation was loaded from, rooted or relative. The
        /// empty default throws IOException.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(Filename))
                Save(Filename);
            else
                throw new IOException("No filename specified");
        }

        /// <summary>
        /// Builds a new package at filename from the current state. Filename is not updated, so a
        /// later Save() still targets the loaded path.
        /// </summary>
        public void Save(string filename)
        {
            // Starts RelationResolver's sequence before any part is added; the thumbnail below
            // takes its relation ID from it.
            RelationResolver.StartRelationStack();

            using (PresentationDocument doc = PresentationDocument.Create(filename, (PresentationDocumentType)Type))
            {
                PresentationPart presentation = doc.AddPresentationPart();
                presentation.Presentation = new DocumentFormat.OpenXml.Presentation.Presentation();
                // The slide id list is created up front because Slide.Save appends an entry to it
                // for every saved slide.
                presentation.Presentation.SlideIdList = new SlideIdList();

                // Groups fill sectionList while they save. The list is then wrapped in an
                // extension with the pres_groups Uri, the same one LoadContent searches for.
                PresentationExtensionList presExtList = new PresentationExtensionList();
                PresentationExtension presExt = new PresentationExtension() { Uri = NamespaceUris.pres_groups };
                SectionList sectionList = new SectionList();

                // p14 is declared on the section list, whose elements come from the Office 2010
                // PowerPoint namespace; a, r and p are declared on the root element.
                sectionList.AddNamespaceDeclaration("p14", "http://schemas.microsoft.com/office/powerpoint/2010/main");
                presentation.Presentation.AddNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
                presentation.Presentation.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                presentation.Presentation.AddNamespaceDeclaration("p", "http://schemas.openxmlformats.org/presentationml/2006/main");

                // Save thumbnail
                if (Thumbnail != null)
                {
                    // The content type is "image/" plus the lowercased enum name. For example,
                    // ImageType.Png gives "image/png", matching the strings LoadContent maps back.
                    ThumbnailPart thumbnailPart = doc.AddNewPart<ThumbnailPart>("image/" + ThumbnailType.ToString().ToLower(), RelationResolver.GetNextRelationId());

                    Stream stream = new MemoryStream();
                    BitmapEncoder encoder;
                    // The encoder follows ThumbnailType, and Jpeg takes the default branch.
                    switch (ThumbnailType)
                    {
                        case ImageType.Tiff:
                            encoder = new TiffBitmapEncoder();
                            break;
                        case ImageType.Png:
                            encoder = new PngBitmapEncoder();
                            break;
                        case ImageType.Bmp:
                            encoder = new BmpBitmapEncoder();
                            break;
                        default:
                            encoder = new JpegBitmapEncoder();
                            break;
                    }
                    encoder.Frames.Add(BitmapFrame.Create(Thumbnail));
                    encoder.Save(stream);

                    // Writing leaves the stream at its end, so it is rewound before FeedData
                    // copies it into the part.
                    stream.Seek(0, SeekOrigin.Begin);
                    thumbnailPart.FeedData(stream);
                }

                // Called again after the thumbnail part has taken its relation ID, before the
                // masters and groups are saved.
                RelationResolver.StartRelationStack();

                // Masters are saved before groups. Every group receives the shared sectionList,
                // which is attached to the document only after all groups have run.
                foreach (Slides.SlideMaster s in SlideMasters)
                {
                    s.Save(ref presentation);
                }
                foreach (Slides.SlideGroup g in Groups)
                {
                    g.Save(ref presentation, ref sectionList);
                }

                // The extension list is appended last, after the SlideIdList set when the root was
                // created.
                presExt.Append(sectionList);
                presExtList.Append(presExt);
                presentation.Presentation.Append(presExtList);
            }

            // Saved runs on every master and group only after the using block has disposed, and so
            // closed, the package. An exception while writing skips these calls.
            foreach (Slides.SlideMaster s in SlideMasters)
            {
                s.Saved();
            }
            foreach (Slides.SlideGroup g in Groups)
            {
                g.Saved();
            }
        }

        /// <summary>
        /// Starts with one empty "default" group and one master with a fresh layout, so neither
        /// list starts empty. Filename becomes an empty string rather than the metadata's null.
        /// </summary>
        private Presentation()
        {
            Filename = "";
            // Assigning these lists runs the registered property callbacks, which subscribe the
            // change handlers below.
            Groups = new Collection.NotifyableList<Slides.SlideGroup>() { new Slides.SlideGroup("default", new System.Collections.ObjectModel.ObservableCollection<Slides.Slide>()) };
            SlideMasters = new Collection.NotifyableList<Slides.SlideMaster>() { new Slides.SlideMaster(new Slides.SlideLayout()) };
        }

        /// <summary>
        /// Creates the same default entries as the private constructor and sets the package type
        /// that Save will write.
        /// </summary>
        public Presentation(PresentationType type) : this()
        {
            Type = type;
        }

        /// <summary>
        /// Values are cast to and from the SDK's PresentationDocumentType in LoadContent and Save,
        /// so members must keep that enum's order.
        /// </summary>
        public enum PresentationType
        {
            Presentation,

            Template,

            Slideshow,

            MacroPresentation,

            MacroTemplate,

            MacroSlideshow,

            AddIn
        }

        public PresentationType Type
        {
            get { return (PresentationType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        /// <summary>
        /// Registered under the name "PresentationType", not "Type"; the default is Presentation.
        /// </summary>
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("PresentationType", typeof(PresentationType), typeof(Presentation), new PropertyMetadata(PresentationType.Presentation));

        public string Filename
        {
            get { return (string)GetValue(FilenameProperty); }
            set { SetValue(FilenameProperty, value); }
        }

        /// <summary>
        /// The metadata default is null, but the constructor sets an empty string; either value
        /// makes Save() throw.
        /// </summary>
        public static readonly DependencyProperty FilenameProperty =
            DependencyProperty.Register("Filename", typeof(string), typeof(Presentation), new PropertyMetadata(null));

        public System.Collections.ObjectModel.ObservableCollection<Slides.SlideGroup> Groups
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<Slides.SlideGroup>)GetValue(GroupsProperty); }
            set { SetValue(GroupsProperty, value); }
        }

        /// <summary>
        /// Registered with type NotifyableList&lt;SlideGroup&gt; although the property is typed
        /// ObservableCollection, so only a NotifyableList can be assigned. The callback moves the
        /// OnGroupPropertyChanged subscription from the old list to the new one.
        /// </summary>
        public static readonly DependencyProperty GroupsProperty =
            DependencyProperty.Register("Groups", typeof(Collection.NotifyableList<Slides.SlideGroup>), typeof(Presentation), new PropertyMetadata(null, (o, e) =>
            {
                if (e.NewValue != null)
                    ((Collection.NotifyableList<Slides.SlideGroup>)e.NewValue).PropertyChanged += ((Presentation)o).OnGroupPropertyChanged;
                if (e.OldValue != null)
                    ((Collection.NotifyableList<Slides.SlideGroup>)e.OldValue).PropertyChanged -= ((Presentation)o).OnGroupPropertyChanged;
            }));


        public System.Collections.ObjectModel.ObservableCollection<Slides.SlideMaster> SlideMasters
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<Slides.SlideMaster>)GetValue(SlideMastersProperty); }
            set { SetValue(SlideMastersProperty, value); }
        }

        /// <summary>
        /// Same pattern as Groups: only a NotifyableList is accepted, and
        /// OnSlideMasterPropertyChanged follows the assigned list.
        /// </summary>
        public static readonly DependencyProperty SlideMastersProperty =
            DependencyProperty.Register("SlideMasters", typeof(Collection.NotifyableList<Slides.SlideMaster>), typeof(Presentation), new PropertyMetadata(null, (o, e) =>
            {
                if (e.NewValue != null)
                    ((Collection.NotifyableList<Slides.SlideMaster>)e.NewValue).PropertyChanged += ((Presentation)o).OnSlideMasterPropertyChanged;
                if (e.OldValue != null)
                    ((Collection.NotifyableList<Slides.SlideMaster>)e.OldValue).PropertyChanged -= ((Presentation)o).OnSlideMasterPropertyChanged;
            }));

        public BitmapImage Thumbnail
        {
            get { return (BitmapImage)GetValue(ThumbnailProperty); }
            set { SetValue(ThumbnailProperty, value); }
        }

        public static readonly DependencyProperty ThumbnailProperty =
            DependencyProperty.Register("Thumbnail", typeof(BitmapImage), typeof(Presentation), new PropertyMetadata(null));

        public ImageType ThumbnailType
        {
            get { return (ImageType)GetValue(ThumbnailTypeProperty); }
            set { SetValue(ThumbnailTypeProperty, value); }
        }

        /// <summary>
        /// The lowercased member names form the thumbnail content type on save.
        /// </summary>
        public enum ImageType
        {
            Jpeg,
            Tiff,
            Png,
            Bmp
        }

        public static readonly DependencyProperty ThumbnailTypeProperty =
            DependencyProperty.Register("ThumbnailType", typeof(ImageType), typeof(Presentation), new PropertyMetadata(ImageType.Jpeg));

        /// <summary>
        /// When loading, only the stream overload of LoadPresentation fills this, and Save does not
        /// write it.
        /// </summary>
        public Properties FileProperties
        {
            get { return (Properties)GetValue(FilePropertiesProperty); }
            set { SetValue(FilePropertiesProperty, value); }
        }

        public static readonly DependencyProperty FilePropertiesProperty =
            DependencyProperty.Register("FileProperties", typeof(Properties), typeof(Presentation), new PropertyMetadata(null));

        /// <summary>
        /// Appends to the last group, which is the end of the global slide order.
        /// </summary>
        public Slides.Slide AddSlide()
        {
            Slides.Slide slide = new Slides.Slide();

            Groups[Groups.Count - 1].Slides.Add(slide);

            return slide;
        }

        /// <summary>
        /// Index counts slides across the groups in order. Example: with groups of 2 and 3 slides,
        /// index 3 skips the first group (groupStart becomes 2) and inserts at position 1 of the
        /// second. An index on a boundary, such as 2, goes to the front of the later group. An
        /// index at or past the total, 5 or more, appends to the last group.
        /// </summary>
        public Slides.Slide AddSlide(int index)
        {
            if (index < 0)
            {
                throw new IndexOutOfRangeException("index has to be greater or equal zero");
            }

            int i = 0;
            int posInPart = -1;
            int groupStart = 0;

            for (i = 0; i < Groups.Count; i++)
            {
                if (groupStart + Groups[i].Slides.Count > index)
                {
                    posInPart = index - groupStart;
                    break;
                }
                else
                {
                    groupStart += Groups[i].Slides.Count;
                }
            }

            Slides.Slide slide = new Slides.Slide();
            if (posInPart == -1)
            {
                Groups[Groups.Count - 1].Slides.Add(slide);
            }
            else
            {
                Groups[i].Slides.Insert(posInPart, slide);
            }

            return slide;
        }

        /// <summary>
        /// Uses the same walk as AddSlide(int), but an index at or past the total throws instead of
        /// appending.
        /// </summary>
        public Slides.Slide GetSlide(int index)
        {
            if (index < 0)
            {
                throw new IndexOutOfRangeException("index has to be greater or equal zero");
            }

            int i = 0;
            int groupStart = 0;

            for (i = 0; i < Groups.Count; i++)
            {
                if (groupStart + Groups[i].Slides.Count > index)
                {
                    return Groups[i].Slides[index - groupStart];
                }
                else
                {
                    groupStart += Groups[i].Slides.Count;
                }
            }

            throw new IndexOutOfRangeException("index was greater than total amount of slides");
        }

        /// <summary>
        /// Uses the same walk; index - groupStart is the slide's position inside the group that
        /// holds it.
        /// </summary>
        public void RemoveSlide(int index)
        {
            if (index < 0)
            {
                throw new IndexOutOfRangeException("index has to be greater or equal zero");
            }

            int i = 0;
            int groupStart = 0;

            for (i = 0; i < Groups.Count; i++)
            {
                if (groupStart + Groups[i].Slides.Count > index)
                {
                    Groups[i].Slides.RemoveAt(index - groupStart);
                    return;
                }
                else
                {
                    groupStart += Groups[i].Slides.Count;
                }
            }

            throw new IndexOutOfRangeException("The Index is not part of this presentation");
        }

        /// <summary>
        /// Removes the slide from the first group whose Slides contains it.
        /// </summary>
        public void RemoveSlide(Slides.Slide slide)
        {
            foreach (var s in Groups)
            {
                if (s.Slides.Contains(slide))
                {
                    s.Slides.Remove(slide);
                    return;
                }
            }

            throw new ArgumentException("This slide is not part of any group");
        }

        /// <summary>
        /// Appends a new group with no slides at the end.
        /// </summary>
        public Slides.SlideGroup AddGroup(string name)
        {
            Slides.SlideGroup group = new Slides.SlideGroup(name, new List<Slides.Slide>());

            Groups.Add(group);

            return group;
        }

        /// <summary>
        /// Splits the group holding global slide position index: slides from that position on move
        /// into the new group, which is inserted right after it. Example: with groups of 2 and 3
        /// slides, index 3 moves the second group's slides 1 and 2. Because the test is &gt;=,
        /// index 2 matches the first group with nothing to move, giving an empty group between the
        /// two. An index past the total leaves i at Groups.Count, and the Insert at Count + 1
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public Slides.SlideGroup AddGroup(string name, int index)
        {
            if (index < 1)
            {
                throw new IndexOutOfRangeException("index has to be greater than zero");
            }

            int i = 0;
            int groupStart = 0;

            List<Slides.Slide> movedSlides = new List<Slides.Slide>();

            for (i = 0; i < Groups.Count; i++)
            {
                if (groupStart + Groups[i].Slides.Count >= index)
                {
                    // j is not incremented, because RemoveAt shifts the next slide into position
                    // j. The loop ends once the group is cut down to j slides.
                    for (int j = index - groupStart; j < Groups[i].Slides.Count; )
                    {
                        movedSlides.Add(Groups[i].Slides[j]);
                        Groups[i].Slides.RemoveAt(j);
                    }
                    break;
                }
                else
                {
                    groupStart += Groups[i].Slides.Count;
                }
            }

            Slides.SlideGroup group = new Slides.SlideGroup(name, movedSlides);

            Groups.Insert(i + 1, group);

            return group;
        }

        public Slides.SlideGroup GetGroup(int index)
        {
            if (index < Groups.Count && index >= 0)
            {
                return Groups[index];
            }
            else
            {
                throw new IndexOutOfRangeException("The index was not contained in the group list");
            }
        }

        /// <summary>
        /// Returns the first group with that name, or null when none matches, because First throws
        /// InvalidOperationException when nothing matches.
        /// </summary>
        public Slides.SlideGroup GetGroup(string name)
        {
            try
            {
                return Groups.First(x => x.Name == name);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// With keepSlides false, the group and its slides are dropped. Otherwise its slides are
        /// appended, in order, to the group before it; the first group has no group before it, so
        /// it throws.
        /// </summary>
        public void RemoveGroup(int index, bool keepSlides = true)
        {
            if (index < Groups.Count && index >= 0)
            {
                if (!keepSlides)
                {
                    Groups.RemoveAt(index);
                }
                else
                {
                    if (index > 0)
                    {
                        // The slides are copied first because Clear empties the same collection.
                        // The earlier group keeps its position, since index - 1 is not shifted by
                        // the removal.
                        System.Collections.ObjectModel.Collection<Slides.Slide> movedSlides = new System.Collections.ObjectModel.Collection<Slides.Slide>(Groups[index].Slides.ToList());
                        Groups[index].Slides.Clear();
                        Groups.RemoveAt(index);

                        foreach (var v in movedSlides)
                        {
                            Groups[index - 1].Slides.Add(v);
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Cannot remove first group when keepSlides is true");
                    }
                }
            }
            else
            {
                throw new IndexOutOfRangeException("Index out of range");
            }
        }

        public Slides.SlideMaster AddSlideMaster()
        {
            Slides.SlideMaster master = new Slides.SlideMaster(new Slides.SlideLayout());
            SlideMasters.Add(master);
            return master;
        }

        public Slides.SlideMaster GetSlideMaster(int index)
        {
            if (index < 0 || index >= SlideMasters.Count)
            {
                throw new ArgumentOutOfRangeException("Index was out of range");
            }

            return SlideMasters[index];
        }

        public void RemoveSlideMaster(int index)
        {
            if (index < 0 || index >= SlideMasters.Count)
            {
                throw new ArgumentOutOfRangeException("Index was out of range");
            }

            SlideMasters.RemoveAt(index);
        }


        /// <summary>
        /// Keeps at least one master. "clear" is turned into removing every master except the
        /// first. "remove" on the last master throws. Slides still using a removed master are moved
        /// to the first master that stays and its first layout.
        /// </summary>
        private void OnSlideMasterPropertyChanged(object sender, Collection.NotifyableList<Collection.INotify>.SProperty property)
        {
            if (sender == SlideMasters)
            {
                if (property.Property == "clear")
                {
                    property.NewValue = "";
                    ((Collection.NotifyableList<Slides.SlideMaster>)SlideMasters).RemoveRange(1, SlideMasters.Count - 1);
                }
                if(property.Property == "remove")
                {
                    var removedMasters = new List<Slides.SlideMaster>();
                    // Only the master given in OldValue is collected. The list form lets the First
                    // call below skip every removed master.
                    removedMasters.Add((Slides.SlideMaster)property.OldValue);

                    if (SlideMasters.Count == 1)
                    {
                        property.NewValue = "";
                        throw new Exceptions.ListNotClearable("Masters cannot be cleared. There has to be at least one master.");
                    }
                    else
                    {
                        foreach (var v in Groups)
                        {
                            foreach (var s in v.Slides)
                            {
                                //Check if the master we are trying to remove is still in use
                                if (removedMasters.Contains(s.SlideMaster))
                                {
                                    // The master is assigned before the layout because
                                    // OnGroupPropertyChanged checks a new layout against the
                                    // slide's current master. Layouts[0] requires the replacement
                                    // master to have at least one layout.
                                    s.SlideMaster = SlideMasters.First(x => !removedMasters.Contains(x));
                                    s.SlideLayout = s.SlideMaster.Layouts[0];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps at least one group in the same way. For slides, a master change is reverted when
        /// the new master is not in SlideMasters, and a layout change is reverted when the slide has
        /// no master or the new layout is not part of it.
        /// </summary>
        private void OnGroupPropertyChanged(object sender, Collection.NotifyableList<Collection.INotify>.SProperty property)
        {
            if (sender == Groups)
            {
                if (property.Property == "clear")
                {
                    property.NewValue = "";
                    ((Collection.NotifyableList<Slides.SlideGroup>)Groups).RemoveRange(1, Groups.Count - 1);
                }
                if (property.Property == "remove")
                {
                    if (Groups.Count == 1)
                    {
                        property.NewValue = "";
                        throw new Exceptions.ListNotClearable("Groups cannot be cleared. There has to be at least one master.");
                    }
                }
            }
            else if (sender is Slides.Slide)
            {
                // Slide changes are corrected by replacing property.NewValue.
                // Slide.OnPropertyChanged writes NewValue back into the property after its base
                // call, so a reverted value takes effect when this handler runs within that call.
                switch (property.Property)
                {
                    case "SlideMaster":
                        // A master that is not an entry of SlideMasters reverts to OldValue.
                        if (!SlideMasters.Contains<object>(property.NewValue))
                        {
                            property.NewValue = property.OldValue;
                        }
                        break;
                    case "SlideLayout":
                        // The layout is checked against the slide's current master, so a layout
                        // set before its master is reverted.
                        if (((Slides.Slide)sender).SlideMaster == null || !((Slides.Slide)sender).SlideMaster.Layouts.Contains<object>(property.NewValue))
                        {
                            property.NewValue = property.OldValue;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
