// Stand-in for MaterialDesignThemes.Wpf.PackIcon (the MaterialDesignThemes package's icon control),
// with only what the Dashboard's view uses: a control that draws the icon named by Kind in its
// Foreground brush.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        ArrowLeft
    }

    public class PackIcon : Control
    {
        public PackIconKind Kind { get; set; }

        public PackIcon()
        {
            Width = 24;
            Height = 24;
            Background = Brushes.Transparent;
        }

        /// <summary>
        /// The arrow is drawn on a 24 x 24 grid scaled to the control; the transparent background
        /// keeps the whole square clickable.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Background, null, new Rect(RenderSize));
            Geometry icon = Geometry.Parse("M 20,12 L 4,12 M 11,5 L 4,12 L 11,19");
            icon.Transform = new ScaleTransform(RenderSize.Width / 24, RenderSize.Height / 24);
            drawingContext.DrawGeometry(null, new Pen(Foreground ?? Brushes.Black, 2), icon);
        }
    }
}
