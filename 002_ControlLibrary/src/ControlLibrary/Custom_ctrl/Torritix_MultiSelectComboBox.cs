using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ControlLibrary.Custom_ctrl
{
    /// <summary>
    /// A combo box from which several names are chosen. ItemsSource is a name-to-value dictionary
    /// (Dictionary&lt;string, object&gt;); each entry shows as a check box with its name. The
    /// ticked entries are kept in SelectedItems, their names are shown in the box, and every
    /// change is passed to uIRefreshCallback.
    /// </summary>
    public class Torritix_MultiSelectComboBox : ComboBox
    {
        /// <summary>
        /// Shared by every instance: the page that set it last gets the selection after each
        /// change.
        /// </summary>
        public static Action<Dictionary<string, object>> uIRefreshCallback;

        /// <summary>
        /// The ticked entries, name to value. Created on the first tick when nothing is bound.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(Dictionary<string, object>), typeof(Torritix_MultiSelectComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(SelectedItemsChanged)));

        /// <summary>
        /// Editable but read-only, so the box can show the chosen names without matching them to
        /// one item.
        /// </summary>
        public Torritix_MultiSelectComboBox()
        {
            IsEditable = true;
            IsReadOnly = true;
        }

        public Dictionary<string, object> SelectedItems
        {
            get { return (Dictionary<string, object>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        /// <summary>
        /// Puts a check box for the entry into its row, ticked when the entry is selected.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            ComboBoxItem container = element as ComboBoxItem;
            if (container == null || !(item is KeyValuePair<string, object>))
            {
                return;
            }

            KeyValuePair<string, object> entry = (KeyValuePair<string, object>)item;
            CheckBox box = new CheckBox();
            box.Content = entry.Key;
            box.Tag = entry;
            box.IsChecked = SelectedItems != null && SelectedItems.ContainsKey(entry.Key);
            box.Checked += Entry_Toggled;
            box.Unchecked += Entry_Toggled;
            container.Content = box;
        }

        /// <summary>
        /// A click on a row outside its check box would select the row as one item; the
        /// selection is dropped again so the box keeps showing the ticked names.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            if (SelectedIndex != -1)
            {
                SelectedIndex = -1;
                ShowSelection();
            }
        }

        private void Entry_Toggled(object sender, RoutedEventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            KeyValuePair<string, object> entry = (KeyValuePair<string, object>)box.Tag;

            Dictionary<string, object> selected = SelectedItems;
            if (selected == null)
            {
                selected = new Dictionary<string, object>();
                SelectedItems = selected;
            }

            if (box.IsChecked == true)
            {
                selected[entry.Key] = entry.Value;
            }
            else
            {
                selected.Remove(entry.Key);
            }

            ShowSelection();

            Action<Dictionary<string, object>> callback = uIRefreshCallback;
            if (callback != null)
            {
                callback(selected);
            }
        }

        /// <summary>
        /// Shows the chosen names, comma separated, in the box.
        /// </summary>
        private void ShowSelection()
        {
            Dictionary<string, object> selected = SelectedItems;
            Text = selected == null ? string.Empty : string.Join(", ", selected.Keys);
        }

        private static void SelectedItemsChanged(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            ((Torritix_MultiSelectComboBox)instance).ShowSelection();
        }
    }
}
