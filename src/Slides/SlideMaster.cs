/*
 * Models a slide master holding its layouts, the shapes and title from BaseSlide, and a Preserve
 * flag. Load reads the layouts first, then the common slide data and Preserve. Save creates a
 * SlideMasterPart under the next shared relation id and keeps it in _part until Saved clears it,
 * so Part is non-null only between those two calls. The overridden list handler keeps at least one
 * layout: a clear keeps the first one, and a remove notification with one layout left throws.
 */
using DocumentFormat.OpenXml.Packaging;
using OpenPowerPoint.Collection;
using System;
using System.Linq;
using System.Windows;
using DOC = DocumentFormat.OpenXml;
using OpenPowerPoint.Exceptions;
using OpenPowerPoint.Slides.Elements;
using System.Collections.ObjectModel;
namespace OpenPowerPoint.Slides
{
    public class SlideMaster : BaseSlide
    {
        #region Dependency Properties
        public static readonly DependencyProperty LayoutsProperty = DependencyProperty.Register("Layouts",
            typeof(NotifyableList<SlideLayout>), typeof(SlideMaster),
            new PropertyMetadata(null, (o, e) => {
                // Routes layout-list events into the overridden OnPropertyChanged, and unhooks a
                // list once it has been replaced.
                if (e.NewValue != null) ((NotifyableList<SlideLayout>)e.NewValue).PropertyChanged += ((SlideMaster)o).OnPropertyChanged;
                if (e.OldValue != null) ((NotifyableList<SlideLayout>)e.OldValue).PropertyChanged -= ((SlideMaster)o).OnPropertyChanged;
            }));

        /// <summary>
        /// Defaults to true, so a master built in code keeps preserve unless the caller changes it.
        /// </summary>
        public static readonly DependencyProperty PreserverProperty = DependencyProperty
            .Register("Preserve", typeof(bool), typeof(SlideMaster), new PropertyMetadata(true ));

        /// <summary>
        /// Set by Save and cleared by Saved.
        /// </summary>
        SlideMasterPart _part;
        #endregion


        public static SlideMaster Load(SlideMasterPart part)
        {
            var master = new SlideMaster();
            // Layouts are added in the order the part enumerates its layout parts.
            int len = part.SlideLayoutParts.Count();
            for (int i = 0; i<len; i++)
            {
                master.Layouts.Add(SlideLayout.Load(part.SlideLayoutParts.ElementAt(i)));
            }
            master.LoadCommonSlideData(part.SlideMaster.CommonSlideData);
            // A missing preserve attribute reads as true, which matches the property default.
            master.Preserve = part.SlideMaster.Preserve ?? true;
            return master;
        }
        public void Save(ref PresentationPart presentation)
        {
            // Takes the next id from the static counter, so the order of Save calls decides which
            // rId each master gets, continuing from the last StartRelationStack.
            var relationId = RelationResolver.GetNextRelationId();
            _part = presentation.AddNewPart<SlideMasterPart>(relationId);
            
            _part.SlideMaster = new DOC.Presentation.SlideMaster();
            _part.SlideMaster.Preserve = this.Preserve;

        }


        public void Saved()
        {
            _part = null;
        }

        /// <summary>
        /// Private, so outside code has to use the public constructor, which starts the list with
        /// one layout.
        /// </summary>
        SlideMaster()
        {
            Layouts = new NotifyableList<SlideLayout>();
        }
        public SlideMaster(SlideLayout initialLayout):this()
        {
            Layouts.Add(initialLayout);
        }

        internal SlideMasterPart Part { get { return _part; } }
        public ObservableCollection<SlideLayout> Layouts
        {
            get { return (ObservableCollection<SlideLayout>)GetValue(LayoutsProperty); }
            set { SetValue(LayoutsProperty, value); }
        }
        public bool Preserve
        {
            get { return (bool)GetValue(PreserverProperty); }
            set { SetValue(PreserverProperty, value); }
        }

        public SlideLayout AddLayout()
        {
            var layout = new SlideLayout();
            Layouts.Add(layout);
            return layout;
        }

        public SlideLayout GetLayout(int index)
        {
            if (index < 0 || index >= Layouts.Count)
            {
                throw new ArgumentOutOfRangeException("Index was out of range");
            }
            return Layouts[index];
        }

        public void RemoveLayout(int index)
        {
            if (index < 0 || index >= Layouts.Count)
            {
                throw new ArgumentOutOfRangeException("Index was out of range");
            }
            Layouts.RemoveAt(index);
        }

        protected override void OnPropertyChanged(object sender, NotifyableList<INotify>.SProperty property)
        {
           
            // Reference comparison: only events raised by this master's own Layouts list get the
            // special handling.
            if (sender == Layouts)
            {
                if (property.Property == "clear")
                {
                    property.NewValue = "";
                    ((NotifyableList<SlideLayout>)Layouts).RemoveRange(1, Layouts.Count - 1);
                    return;
                }else if(property.Property == "remove")
                {
                    if (Layouts.Count == 1)
                    {
                        property.NewValue = "";
                        // Thrown from inside the handler, so it propagates to whatever raised the
                        // list event.
                        throw new ListNotClearable("Layouts cannot be cleared. There has to be at least one Layout.");
                        
                    }
                }

            }
            
            // All other events, and events from other senders, are forwarded through BaseSlide
            // unchanged.
            base.OnPropertyChanged(sender, property);
        }
    }
}
