using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ControlLibrary.Controls.TorritixDataGrid
{
    /// <summary>
    /// A column header part with a "select all" and a "deselect all" button. Each button raises
    /// its event; the page decides what selecting means.
    /// </summary>
    [TemplatePart(Name = "PART_SelectAll", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_DeSelectAll", Type = typeof(ButtonBase))]
    public class Torritix_FilterHeader : Control
    {
        private ButtonBase _selectAll;
        private ButtonBase _deSelectAll;

        static Torritix_FilterHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Torritix_FilterHeader), new FrameworkPropertyMetadata(typeof(Torritix_FilterHeader)));
        }

        /// <summary>
        /// Raised when the "select all" button is clicked.
        /// </summary>
        public event RoutedEventHandler OnSelectAllClicked;

        /// <summary>
        /// Raised when the "deselect all" button is clicked.
        /// </summary>
        public event RoutedEventHandler OnDeSelectAllClicked;

        /// <summary>
        /// Hooks the two buttons of the template, and unhooks those of a template applied before.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (_selectAll != null)
            {
                _selectAll.Click -= SelectAll_Click;
            }

            if (_deSelectAll != null)
            {
                _deSelectAll.Click -= DeSelectAll_Click;
            }

            base.OnApplyTemplate();

            _selectAll = GetTemplateChild("PART_SelectAll") as ButtonBase;
            _deSelectAll = GetTemplateChild("PART_DeSelectAll") as ButtonBase;

            if (_selectAll != null)
            {
                _selectAll.Click += SelectAll_Click;
            }

            if (_deSelectAll != null)
            {
                _deSelectAll.Click += DeSelectAll_Click;
            }
        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventHandler handler = OnSelectAllClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void DeSelectAll_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventHandler handler = OnDeSelectAllClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
