/*
 * Models a named section of slides. Load builds a group either from an Open XML Section, resolving
 * each slide id to its SlidePart, or from a name and a list of parts. Save writes the group back
 * as a Section, and each slide contributes its own entry. Slide-list events and Name changes both
 * leave through PropertyChanged. A re-entrancy flag stops the Name write-back from raising again.
 * Saved passes the post-save call on to every slide.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using OpenPowerPoint.Conversion;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Office2010.PowerPoint;
using DocumentFormat.OpenXml.Packaging;
using DOC = DocumentFormat.OpenXml;
using OpenPowerPoint.Collection;


namespace OpenPowerPoint.Slides
{
    public class SlideGroup : DependencyObject, INotify
    {

        public static readonly DependencyProperty SlidesProperty = DependencyProperty.Register("Slides",
            typeof(NotifyableList<Slide>), typeof(SlideGroup),
            new PropertyMetadata(null, (o, e) =>
            {
                // Swaps the subscription from the old slide list to the new one, so only the
                // current list reports into this group.
                if (e.NewValue != null) ((NotifyableList<Slide>)e.NewValue).PropertyChanged += ((SlideGroup)o).OnPropertyChanged;
                if (e.OldValue != null) ((NotifyableList<Slide>)e.OldValue).PropertyChanged -= ((SlideGroup)o).OnPropertyChanged;
            }));

        /// <summary>
        /// Name changes enter OnPropertyChanged as an SProperty carrying the old and new values,
        /// with the group as sender.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name",
            typeof(string), typeof(SlideGroup),
            new PropertyMetadata(null, (o, e) => ((SlideGroup)o).
                OnPropertyChanged(o, new NotifyableList<INotify>.SProperty("Name", e.OldValue, e.NewValue))));

        public static SlideGroup Load(Section section, PresentationPart presentation)
        {
            var group = new SlideGroup();
            group.Name = section.Name;
            // Requires SectionSlideIdList to be present. Counting first and then calling ElementAt
            // for each index re-enumerates the list every time, but it keeps the slide order.
            var count = section.SectionSlideIdList.Elements<SectionSlideIdListEntry>().Count();
            var slideParts = new List<SlidePart>();
            for (int i = 0; i < count; i++)
            {
                var entry = section.SectionSlideIdList.Elements<SectionSlideIdListEntry>().ElementAt(i);
                // An id with no matching SlideId entry yields null from GetSlideById, and that
                // null is passed on to Slide.Load.
                slideParts.Add(RelationResolver.GetSlideById(entry.Id, presentation));
            }
            AddChildren(ref group, slideParts);
            return group;
        }
        public static SlideGroup Load(string name, IEnumerable<SlidePart> children)
        {
            var group = new SlideGroup();
            group.Name = name;
            AddChildren(ref group, children);
            return group;
        }

        /// <summary>
        /// Every group, the default group too, writes a Section entry, with a fresh Guid on every
        /// save.
        /// </summary>
        public void Save(ref PresentationPart presentation, ref SectionList sections)
        {
            var section = new Section();
            section.Name = Name;
            section.Id = Guid.NewGuid().ToString();
            var slideIdList = new SectionSlideIdList();
            section.SectionSlideIdList = slideIdList;
            // Each slide's Save result is appended in list order, so the section keeps the slide
            // order. An empty group still writes a section with an empty id list.
            foreach(var element in Slides)
            {
                section.SectionSlideIdList.Append(element.Save(ref presentation));
            }

            // The section goes to the caller's SectionList only after all its slides have been
            // saved.
            sections.Append(section);
        }

        public void Saved()
        {
            foreach(var element in Slides)
            {
                element.Saved();
            }
        }

        private SlideGroup()
        {
            Slides = new NotifyableList<Slide>();
        }
        /// <summary>
        /// Chains to the private constructor so Slides exists before AddRange; the cast is needed
        /// because AddRange belongs to NotifyableList.
        /// </summary>
        public SlideGroup(string name, IEnumerable<Slide> children) : this()
        {
            Name = name;
            ((NotifyableList<Slide>)Slides).AddRange(children);
        }

        public ObservableCollection<Slide> Slides
        {
            get { return (ObservableCollection<Slide>) GetValue(SlidesProperty); }
            set { SetValue(SlidesProperty, value); }
        }
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Returns the same group so calls can be chained.
        /// </summary>
        public SlideGroup SetName(string name)
        {
            this.Name = name;
            return this;
        }

        public Slide AddSlide()
        {
            var slide = new Slide();
            Slides.Add(slide);
            return slide;
        }

        public Slide AddSlide(int index)
        {
            if(index< 0)
            {
                throw new IndexOutOfRangeException("The index has to be greater or equal zero");
            }
            var slide = new Slide();
            // Any index past the end appends instead of throwing. For example, with 3 slides,
            // AddSlide(7) places the new slide at index 3.
            if (index >= Slides.Count)
            {
                this.Slides.Add(slide);
            }else
            {
                this.Slides.Insert(index, slide);
            }
            return slide;
        }

        public Slide GetSlide(int index)
        {
            // Valid indexes run from 0 to Count-1.
            if (index < 0 || index >= Slides.Count)
            {
                throw new IndexOutOfRangeException("The index was out of range");
            }
            return Slides[index];
        }

        public void RemoveSlide(int index)
        {
            if (index < 0 || index >= Slides.Count)
            {
                throw new IndexOutOfRangeException("Index out of range");
            }
            this.Slides.RemoveAt(index);
        }

        public void RemoveSlide(Slide slide)
        {
            // Throws ArgumentException when the slide is not in the list, instead of returning
            // false as Collection.Remove would.
            if (!Slides.Contains(slide))
            {
                throw new ArgumentException("The slide is not in this group");
            }
            this.Slides.Remove(slide);
        }

        static void AddChildren(ref SlideGroup group, IEnumerable<SlidePart> slides)
        {
            foreach(var child in slides)
            {
                group.Slides.Add(Slide.Load(child));
            }
        }

        #region Event

        /// <summary>
        /// True while a change is being handled. The Name assignment below re-enters through the
        /// Name callback, and that nested call is dropped instead of being raised a second time.
        /// </summary>
        bool _avoidPropertyChanged = false;
        public event NotifyableList<INotify>.PropertyChangedDelegate PropertyChanged;
        private void OnPropertyChanged(object sender,NotifyableList<INotify>.SProperty property)
        {   
            if (_avoidPropertyChanged == false)
            {
                NotifyableList<INotify>.PropertyChangedDelegate handler = PropertyChanged;
                if (handler != null)
                {
                    // The original sender is forwarded, so a listener sees the list or group that
                    // changed rather than always this group.
                    handler(sender, property);
                }
                _avoidPropertyChanged = true;
                switch (property.Property)
                {
                    case "Name":
                        // Any incoming "Name" change writes its NewValue into this group's Name
                        // while the flag is set.
                        this.Name = (string)property.NewValue;
                        break;
                }
                _avoidPropertyChanged = false;
            }
        }
        #endregion

    }

}
