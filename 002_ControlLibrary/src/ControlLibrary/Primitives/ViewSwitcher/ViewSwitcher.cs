using System.Windows;
using System.Windows.Controls;

namespace ControlLibrary.Primitives.ViewSwitcher
{
    /// <summary>
    /// A panel that shows one of its children, the one at SelectedIndex, filling the panel. An
    /// index outside the children (such as -1) shows none.
    /// </summary>
    public class ViewSwitcher : Panel
    {
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(ViewSwitcher),
            new FrameworkPropertyMetadata(0, new PropertyChangedCallback(SelectedIndexChanged)));

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size desired = new Size();
            UIElement shown = ShownChild();
            if (shown != null)
            {
                shown.Measure(availableSize);
                desired = shown.DesiredSize;
            }

            return desired;
        }

        /// <summary>
        /// The shown child fills the panel; the others get no room.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            UIElement shown = ShownChild();
            foreach (UIElement child in InternalChildren)
            {
                child.Arrange(child == shown ? new Rect(finalSize) : new Rect());
            }

            return finalSize;
        }

        /// <summary>
        /// Children added or removed change which one sits at SelectedIndex.
        /// </summary>
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            UpdateShownChild();
        }

        private UIElement ShownChild()
        {
            int index = SelectedIndex;
            if (index < 0 || index >= InternalChildren.Count)
            {
                return null;
            }

            return InternalChildren[index];
        }

        /// <summary>
        /// Only the child at SelectedIndex is visible, so the hidden ones neither draw nor take
        /// clicks.
        /// </summary>
        private void UpdateShownChild()
        {
            UIElement shown = ShownChild();
            foreach (UIElement child in InternalChildren)
            {
                child.Visibility = child == shown ? Visibility.Visible : Visibility.Collapsed;
            }

            InvalidateMeasure();
        }

        private static void SelectedIndexChanged(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            ((ViewSwitcher)instance).UpdateShownChild();
        }
    }
}
