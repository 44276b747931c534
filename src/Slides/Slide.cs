/*
 * Represents one slide as WPF dependency properties: whether it is hidden, its master and its
 * layout. Load reads the shared slide data through the base class and the Show attribute. Save
 * adds a slide part and a slide id entry to the package and returns a matching section entry. Each
 * property change is passed to OnPropertyChanged as a name with old and new values; that method
 * hands it to the base class and then writes NewValue back, so a listener can replace the value
 * being set.
 */
using System.Windows;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Office2010.PowerPoint;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;

namespace OpenPowerPoint.Slides
{
    public class Slide : BaseSlide
    {
        /// <summary>
        /// A missing Show attribute means the slide is shown, so Hidden is false; Show false gives
        /// Hidden true.
        /// </summary>
        public static Slide Load(SlidePart part)
        {
            Slide slide = new Slide();

            slide.LoadCommonSlideData(part.Slide.CommonSlideData);

            if (part.Slide.Show != null)
            {
                slide.Hidden = !BooleanValue.ToBoolean(part.Slide.Show);
            }
            else
            {
                slide.Hidden = false;
            }

            return slide;
        }


        /// <summary>
        /// Creates the slide part under the next relation ID, lists it in the presentation's slide
        /// id list under the next slide ID and returns a section entry with that same slide ID.
        /// </summary>
        public SectionSlideIdListEntry Save(ref PresentationPart presentation)
        {
            // The relation ID comes from the same RelationResolver sequence that Presentation.Save
            // uses for the thumbnail part.
            string id = RelationResolver.GetNextRelationId();
            uint slideId = RelationResolver.GetNextSlideId();

            SlidePart p = presentation.AddNewPart<SlidePart>(id);
            // Only the Show flag, the inverse of Hidden, is written to the slide element.
            p.Slide = new DocumentFormat.OpenXml.Presentation.Slide() { Show = !Hidden };
            presentation.Presentation.SlideIdList.Append(new SlideId() { Id = slideId, RelationshipId = id });

            // The returned entry carries the same ID as the SlideId above, which links the section
            // to this slide.
            return new SectionSlideIdListEntry() { Id = slideId };
        }


        public void Saved()
        {

        }


        public Slide()
            : base()
        {
        }

        public bool Hidden
        {
            get { return (bool)GetValue(HiddenProperty); }
            set { SetValue(HiddenProperty, value); }
        }

        /// <summary>
        /// Defaults to false. Each change callback reports the property name with its old and new
        /// values to OnPropertyChanged, as the master and layout properties also do.
        /// </summary>
        public static readonly DependencyProperty HiddenProperty =
            DependencyProperty.Register("Hidden", typeof(bool), typeof(Slide), new PropertyMetadata(false, (o, e) =>
            {
                ((Slide)o).OnPropertyChanged(o, new Collection.NotifyableList<Collection.INotify>.SProperty("Hidden", e.OldValue, e.NewValue));
            }));

        public Slides.SlideMaster SlideMaster
        {
            get { return (Slides.SlideMaster)GetValue(SlideMasterProperty); }
            set { SetValue(SlideMasterProperty, value); }
        }

        public static readonly DependencyProperty SlideMasterProperty =
            DependencyProperty.Register("SlideMaster", typeof(Slides.SlideMaster), typeof(Slide), new PropertyMetadata(null, (o, e) =>
            {
                ((Slide)o).OnPropertyChanged(o, new Collection.NotifyableList<Collection.INotify>.SProperty("SlideMaster", e.OldValue, e.NewValue));
            }));

        public Slides.SlideLayout SlideLayout
        {
            get { return (Slides.SlideLayout)GetValue(SlideLayoutProperty); }
            set { SetValue(SlideLayoutProperty, value); }
        }

        public static readonly DependencyProperty SlideLayoutProperty =
            DependencyProperty.Register("SlideLayout", typeof(Slides.SlideLayout), typeof(Slide), new PropertyMetadata(null, (o, e) =>
            {
                ((Slide)o).OnPropertyChanged(o, new Collection.NotifyableList<Collection.INotify>.SProperty("SlideLayout", e.OldValue, e.NewValue));
            }));

        /// <summary>
        /// Returns this so calls can be chained.
        /// </summary>
        public Slide SetHidden(bool hidden)
        {
            Hidden = hidden;
            return this;
        }

        /// <summary>
        /// Guards against re-entry: writing Hidden, SlideMaster or SlideLayout below raises the
        /// property callback again, and the flag stops it from looping.
        /// </summary>
        private bool _avoidPropertyChanged = false;
        /// <summary>
        /// The base handler runs first. The switch then writes property.NewValue back, so when a
        /// listener replaced NewValue, as Presentation does to revert a master or layout, that
        /// value is applied. While the flag is set, the callback raised by that write returns at
        /// once.
        /// </summary>
        private void OnPropertyChanged(object sender, Collection.NotifyableList<Collection.INotify>.SProperty property)
        {
            if (!_avoidPropertyChanged)
            {
                base.OnPropertyChanged(sender, property);

                _avoidPropertyChanged = true;
                switch (property.Property)
                {
                    case "Hidden":
                        Hidden = (bool)property.NewValue;
                        break;
                    case "SlideMaster":
                        SlideMaster = (Slides.SlideMaster)property.NewValue;
                        break;
                    case "SlideLayout":
                        SlideLayout = (Slides.SlideLayout)property.NewValue;
                        break;
                    default:
                        break;
                }
                _avoidPropertyChanged = false;
            }
        }

    }
}
