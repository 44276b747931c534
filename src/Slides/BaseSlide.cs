/*
 * Shared base for slide-like objects. It keeps a shape list and a title as WPF dependency
 * properties, and it re-raises change notifications from the shape list through its own
 * PropertyChanged event. Subclasses call LoadCommonSlideData from their load routines to fill both
 * from a CommonSlideData element.
 */
using System.Collections.ObjectModel;
using System.Windows;
using OpenPowerPoint.Conversion;
using DocumentFormat.OpenXml.Packaging;
using System.Linq;
using OpenPowerPoint.Collection;
using OpenPowerPoint.Slides.Elements;
using DOC = DocumentFormat.OpenXml.Presentation;

namespace OpenPowerPoint.Slides
{
    public class BaseSlide : DependencyObject, INotify
    {
        #region Dependency Properties 
        public static readonly DependencyProperty ShapesProperty = DependencyProperty.Register("Shapes",
        typeof(NotifyableList<Elements.Shape>),
        typeof(BaseSlide),
            new PropertyMetadata(null, (o, e) => {
                // Moves the subscription from the old list to the new one, so a list that has been
                // replaced stops forwarding events into this slide.
                if (e.NewValue != null) ((NotifyableList<Elements.Shape>)e.NewValue).PropertyChanged += ((BaseSlide)o).OnPropertyChanged;
                if (e.OldValue != null) ((NotifyableList<Elements.Shape>)e.OldValue).PropertyChanged -= ((BaseSlide)o).OnPropertyChanged;
            }));

        public ObservableCollection<Elements.Shape> Shapes
        {
            // The stored value is the NotifyableList set in the constructor; it is exposed here
            // through its ObservableCollection type.
            get { return (ObservableCollection<Elements.Shape>)GetValue(ShapesProperty); }
            private set { SetValue(ShapesProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(SlideLayout), new PropertyMetadata(""));


        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        #endregion



        public BaseSlide()
        {
            Shapes = new NotifyableList<Elements.Shape>();

        }

        #region Event
        public event NotifyableList<INotify>.PropertyChangedDelegate PropertyChanged;

        /// <summary>
        /// Virtual so subclasses can inspect list events before forwarding them. The sender is
        /// passed through unchanged, so listeners can tell which list changed.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, NotifyableList<INotify>.SProperty property)
        {
            NotifyableList<INotify>.PropertyChangedDelegate handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, property);
            }
        }
        #endregion

        protected void LoadCommonSlideData(DOC.CommonSlideData commonSlideData)
        {
            // With no data, or no shape tree, the method returns early and leaves Shapes and Title
            // as they were.
            if (commonSlideData == null)
            {
                return;
            }
            if (commonSlideData.ShapeTree == null)
            {
                return;
            }
            // Only presentation Shape children are taken, so other shape-tree children are
            // skipped.
            var shapes = commonSlideData.ShapeTree.ChildElements.OfType<DocumentFormat.OpenXml.Presentation.Shape>().ToList();
            foreach(var child in shapes)
            {
                // Shapes are appended rather than replaced, so loading twice into the same slide
                // duplicates them.
                this.Shapes.Add(Elements.Shape.Load(child));
            }
            this.Title = commonSlideData.Name;
        }
    }
}
