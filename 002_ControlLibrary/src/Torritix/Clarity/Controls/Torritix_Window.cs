namespace Torritix.Clarity.Controls
{
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    /// <summary>
    /// A borderless window: its Torritix_WindowHeader draws the title and the window buttons.
    /// ShadeDown greys the window while a modal child is open over it; ShadeUp lifts the shade.
    /// </summary>
    public class Torritix_Window : Window
    {
        /// <summary>
        /// The grey layer over the content while shaded, null otherwise.
        /// </summary>
        private ShadeAdorner _shade;

        public Torritix_Window()
        {
            WindowStyle = WindowStyle.None;
        }

        /// <summary>
        /// Lays a grey layer over the window's content. A second call while shaded does nothing,
        /// so one ShadeUp always lifts it.
        /// </summary>
        public void ShadeDown()
        {
            UIElement content = Content as UIElement;
            if (_shade != null || content == null)
            {
                return;
            }

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(content);
            if (layer == null)
            {
                return;
            }

            _shade = new ShadeAdorner(content);
            layer.Add(_shade);
        }

        /// <summary>
        /// Takes the grey layer away. Does nothing when the window is not shaded.
        /// </summary>
        public void ShadeUp()
        {
            if (_shade == null)
            {
                return;
            }

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(_shade.AdornedElement);
            if (layer != null)
            {
                layer.Remove(_shade);
            }

            _shade = null;
        }

        /// <summary>
        /// Moves the window with the mouse. Callers call it only while the left button is down,
        /// as DragMove requires.
        /// </summary>
        public void DragIt()
        {
            DragMove();
        }

        /// <summary>
        /// Paints a half-transparent grey rectangle over the element it adorns.
        /// </summary>
        private class ShadeAdorner : Adorner
        {
            private static readonly Brush ShadeBrush = new SolidColorBrush(Color.FromArgb(128, 64, 64, 64));

            public ShadeAdorner(UIElement adornedElement)
                : base(adornedElement)
            {
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                drawingContext.DrawRectangle(ShadeBrush, null, new Rect(AdornedElement.RenderSize));
            }
        }
    }
}
