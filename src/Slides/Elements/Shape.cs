/*
 * Converts an Open XML presentation shape into a WPF-side model. Rotation, position and size
 * become dependency properties converted from EMU values. The text becomes a FlowDocument of
 * paragraphs and runs that carry bold, italic, underline and language. Load builds a new Shape in
 * one pass over the XML element. OnPropertyChanged raises the event with the shape itself as
 * sender.
 */
using DocumentFormat.OpenXml.Drawing;
using OpenPowerPoint.Collection;
using OpenPowerPoint.Conversion;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using DOC = DocumentFormat.OpenXml;
namespace OpenPowerPoint.Slides.Elements
{
    public class Shape : DependencyObject, INotify
    {
        #region DependencyProperties
        /// <summary>
        /// Defaults of 0 rotation and a (0,0) position and size remain whenever the source has no
        /// Transform2D.
        /// </summary>
        public static readonly DependencyProperty RotationProperty = DependencyProperty
            .Register("Rotation", typeof(double),typeof(Shape), new PropertyMetadata(0.0));
        public static readonly DependencyProperty PositionProperty = DependencyProperty
            .Register("Position", typeof(Vector), typeof(Shape), new PropertyMetadata(new Vector(0,0)));
        public static readonly DependencyProperty SizeProperty = DependencyProperty
            .Register("Size", typeof(Vector), typeof(Shape), new PropertyMetadata(new Vector(0, 0)));
        #endregion

        #region Static Load
        public static Shape Load(DocumentFormat.OpenXml.Presentation.Shape shape)
        {
            var sl = new Shape();
            // ShapeProperties must be present; only the transform inside it is optional.
            if (shape.ShapeProperties.Transform2D != null)
            {

                // A missing rot attribute counts as 0 before conversion.
                sl.Rotation = UnitConversion.EmuToDegree(shape.ShapeProperties.Transform2D.Rotation ?? 0);
                // When Transform2D exists, its Offset and Extents children are dereferenced
                // without a null check, so both must be present. X and Y map to the vector's X and
                // Y.
                sl.Position = new Vector(
                    UnitConversion.EmuToPt(shape.ShapeProperties.Transform2D.Offset.X ?? 0),
                    UnitConversion.EmuToPt(shape.ShapeProperties.Transform2D.Offset.Y ?? 0));
                // Size stores width (Cx) and height (Cy) in one Vector.
                sl.Size = new Vector(
                    UnitConversion.EmuToPt(shape.ShapeProperties.Transform2D.Extents.Cx ?? 0),
                    UnitConversion.EmuToPt(shape.ShapeProperties.Transform2D.Extents.Cy ?? 0));

            }

            // A shape with no text body gets an empty document.
            var paragraphs = shape.TextBody == null ? new List<DocumentFormat.OpenXml.Drawing.Paragraph>()
                : shape.TextBody.OfType<DocumentFormat.OpenXml.Drawing.Paragraph>().ToList();
            // Each load produces a fresh document with one WPF Paragraph per drawing paragraph, in
            // source order. A paragraph without runs still yields an empty Paragraph.
            sl.Content = new FlowDocument();
            foreach (var child in paragraphs)
            {
                var p = new System.Windows.Documents.Paragraph();
                // Only Run children are copied; any other paragraph content is dropped.
                var runs = child.OfType<DocumentFormat.OpenXml.Drawing.Run>().ToList();
                foreach (var run in runs)
                {
                    var r = new System.Windows.Documents.Run();

                    // Finds the first child whose exact type is RunProperties; it is null when the
                    // run has none, and then WPF run defaults stay.
                    var props = (DocumentFormat.OpenXml.Drawing.RunProperties)run.FirstOrDefault(x => x.GetType() == typeof(DocumentFormat.OpenXml.Drawing.RunProperties));
              
                    if (props != null)
                    {

                        // An absent b or i attribute reads as false, giving normal weight or
                        // style.
                        r.FontWeight = (props.Bold ?? false) ? FontWeights.Bold : FontWeights.Normal;
                        r.FontStyle = (props.Italic ?? false) ? FontStyles.Italic : FontStyles.Normal;
                        if (props.Underline != null)
                        {
                            // Mapping from the Open XML underline value to WPF decorations is left
                            // to DrawingConverters.
                            r.TextDecorations = DrawingConverters.UnderlineToWpf(props.Underline.Value);
                        }
                        // A run without a lang attribute keeps the WPF default language.
                        if (props.Language != null)
                        {
                            r.Language = XmlLanguage.GetLanguage(props.Language);
                        }

                    }
                    r.Text = run.Text.Text;
                    p.Inlines.Add(r);
                }
                
                sl.Content.Blocks.Add(p);
            }


            return sl;
        }
        #endregion
        /// <summary>
        /// A plain CLR property, not a dependency property, so replacing it raises no notification.
        /// </summary>
        public FlowDocument Content { get; set; }
        #region DependencyProperty Wrapper
        public double Rotation
        {
            get { return (double)GetValue(RotationProperty); }
            set {SetValue(RotationProperty,value); }
        }
        public Vector Position
        {
            get { return (Vector)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
        public Vector Size
        {
            get { return (Vector)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }
        #endregion



        #region Event
        public event NotifyableList<INotify>.PropertyChangedDelegate PropertyChanged;

        protected virtual void OnPropertyChanged(NotifyableList<INotify>.SProperty property)
        {
            NotifyableList<INotify>.PropertyChangedDelegate handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, property);
            }
        }
        #endregion
    }
}
