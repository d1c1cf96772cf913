/*
 * Shows a data grid column's bound value as a month/day/year date, using a read-only TextBlock in
 * both display and edit mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ControlLibrary.Controls.TorritixDataGrid
{
    public class Torritix_DateTimeColumn : DataGridTextColumn
    {
        string _stringFormat = "{0:M/d/yyyy}";
        BindingBase _binding;

        public Torritix_DateTimeColumn()
        {
        }

        /// <summary>
        /// The date format is written onto each new binding before the base class reacts, so every
        /// generated cell formats it.
        /// </summary>
        protected override void OnBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            _binding = Binding;
            _binding.StringFormat = _stringFormat;
            base.OnBindingChanged(oldBinding, newBinding);
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // A TextBlock instead of a TextBox means edit mode shows the value but cannot change
            // it.
            var textBlock = new TextBlock();
            textBlock.SetBinding(TextBlock.TextProperty, _binding);
            return textBlock;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var textBlock = new TextBlock();
            textBlock.SetBinding(TextBlock.TextProperty, _binding);
            return textBlock;
        }
    }
}
