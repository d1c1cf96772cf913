/*
 * Code-behind for a boot order editor that works on the shared BootOrderViewModel taken from
 * App.Instance.MainViewModel. The grid shows BootOrderCollectionInView, while LegacyBootOrder and
 * UefiBootOrder hold the two stored lists. Switching the list type swaps the visible rows with the
 * stored list of the other type. Saving copies the visible rows back, rejects an empty
 * configuration or duplicate Shortform values, then calls Commit and closes with DialogResult
 * true. Closing without a true DialogResult while IsDataModified is set asks the user first, and
 * rows are reordered by dragging from the row under a left press to the row under the drop point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using CCTK.DataClasses;
using Torritix.CCTK.BusinessLogic;
using CCTK.ViewModels;
using CCTK.UtilityClasses;

using ControlLibrary.Controls.TorritixDataGrid;
using System.Collections.Specialized;


namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for BootOrderView.xaml
    /// </summary>
    public partial class BootOrderView : UserControl
    {
        public BootOrderView()
        {
            InitializeComponent();

            // The view model is fetched and events are wired only at run time; in the designer
            // _viewmodel stays null and the XAML loads without a data context.
            if (!((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
            {
                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel.BootOrderViewModel;
                    this.DataContext = _viewmodel;

                    // IsInEditMode stays true while the grid and its handlers are set up, until
                    // Loaded clears it.
                    _viewmodel.IsInEditMode = true;
                    // DataGridColumn objects are not in the visual tree and do not inherit
                    // DataContext, so each change to the visible collection re-pushes the view
                    // model to the columns. The Closed handler attached in Loaded removes this
                    // subscription, because the shared view model outlives this view.
                    _viewmodel.BootOrderCollectionInView.CollectionChanged += BootOrderCollectionInView_CollectionChanged;


                    // Enable Drag & Drop
                    uiDataGrid.PreviewMouseLeftButtonDown += uiDataGrid_PreviewMouseLeftButtonDown;
                    uiDataGrid.Drop += uiDataGrid_Drop;
                    

                }
            }
            this.DataContext = _viewmodel;

            this.Loaded += BootOrderView_Loaded;

        }

        #region Private_Methods
        private void BootOrderView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once for the same control, so this guard keeps the window
            // handlers from being attached twice and the list selection from being applied again.
            if (_isLoaded) return;

            // Each column gets the view model as DataContext explicitly so its bindings can
            // resolve.
            ObservableCollection<DataGridColumn> dataGridColumns = uiDataGrid.Columns;
            foreach (DataGridColumn item in dataGridColumns)
            {
                item.SetValue(DataContextProperty, _viewmodel);
            }

            if (_viewmodel != null)
            {
                _viewmodel.IsInEditMode = false;
                _viewmodel.IsDataModified = false;
            }

            //Event handler for window closing
            if (!((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
            {
                // _window is kept for the closing prompt and for setting DialogResult in
                // OnSaveBootOrder.
                _window = Window.GetWindow(this);
                _window.Closing += BootOrderView_Closing;
                _window.Closed += (s, args) =>
                {
                    if (_viewmodel != null)
                        _viewmodel.BootOrderCollectionInView.CollectionChanged -= BootOrderCollectionInView_CollectionChanged;
                };
            }

            // When LegacySupport is 0, the user cannot pick a list type: the dropdown and toggle
            // are collapsed and the current BootListType is only shown as text.
            if ((int)_viewmodel.LegacySupport == 0)
            {
                InfoBlock.Visibility = Visibility.Visible;
                BootListSelection.Visibility = Visibility.Collapsed;
                ActiveBootListToggleSwitch.Visibility = Visibility.Collapsed;
                InfoBlock.Text = _viewmodel.BootListType.ToString();
            }

            else
                BootListSelection.SelectedIndex = (int)_viewmodel.BootListType;

            _isLoaded = true;

            new CCTK.UtilityClasses.DynamicButtonSizeChange(ref this.uiSaveBtn, ref this.uiCancelBtn);

        }


        //Event handler for closing BootOrder window
        private void BootOrderView_Closing(object sender, CancelEventArgs e)
        {
            // A true DialogResult means the close came from a successful save, so no prompt is
            // shown; an unset result counts as false.
            bool dialogResult = false;
            if (_window != null)
            {
                if (_window.DialogResult.HasValue)
                {
                    dialogResult = (bool)_window.DialogResult;
                }
            }

            if (_viewmodel.IsDataModified && ((dialogResult == false)))
            {
                // Changes in the Boot order window does not back-propagate to the data model until and unless the save button is hit

                e.Cancel = !(App.Instance.ShowChangesWillBeLostAlert("L_BootOrder_Ask_DiscardCurrentChanges", _window));

                if (!e.Cancel)
                {
                    _viewmodel.Revert();
                }
                //else, do nothing and don't commit
            }


        }

        private void BootOrderCollectionInView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableCollection<DataGridColumn> dataGridColumns = uiDataGrid.Columns;

            foreach (DataGridColumn item in dataGridColumns)
            {
                item.SetValue(DataContextProperty, _viewmodel);
            }
        }


        //Event handler for add Button clicked
        private void OnAddDeviceNewRow(object sender, RoutedEventArgs e)
        {

            // A row can only be added once a list type is chosen.
            if (_viewmodel.BootListType == BootOrderType.NOTSET)
            {
                App.Instance.ShowWindowAlert("L_ErrorMsg_SelectBootOrderType");
                return;
            }

            _viewmodel.AddNew();
            // Scrolls to the last item so that a row appended at the end is visible.
            uiDataGrid.ScrollIntoView(uiDataGrid.Items.GetItemAt(uiDataGrid.Items.Count - 1));


        }


        //Event handler when selection is changed from Boot List dropdown
        private void OnBootOrderSlectionChange(object sender, RoutedEventArgs e)
        {

            // Only indexes 0 and 1 map to a type; any other index, such as -1 when nothing is
            // selected, leaves BootListType unchanged.
            switch (BootListSelection.SelectedIndex)
            {
                case 0:
                    _viewmodel.BootListType = BootOrderType.LEGACY;
                    break;
                case 1:
                    _viewmodel.BootListType = BootOrderType.UEFI;
                    break;
            }

            // ActiveBootList is true only when the type being edited is the one marked active.
            if (_viewmodel.ActiveBootListType != _viewmodel.BootListType)
            {
                _viewmodel.ActiveBootList = false;
            }

            else
            {
                _viewmodel.ActiveBootList = true;
            }

            // Until _isLoaded is set at the end of Loaded, a selection change updates only the
            // type and the flag, and no lists are swapped.
            if (!_isLoaded)
                return;

            // The visible rows belong to the type shown before the switch, so they are first
            // stored into that list and then replaced by clones of the newly chosen list. Example:
            // switching from UEFI to LEGACY saves the edited rows into UefiBootOrder and loads
            // clones of LegacyBootOrder into the grid.
            if (_viewmodel.BootListType == BootOrderType.LEGACY)
            {
                _viewmodel.UefiBootOrder.Clear();
                _viewmodel.UefiBootOrder.AddRange(_viewmodel.BootOrderCollectionInView);
                _viewmodel.BootOrderCollectionInView.Clear();
                _viewmodel.LegacyBootOrder.ForEach(item => _viewmodel.BootOrderCollectionInView.Add(item.Clone()));
            }
            else //UEFI
            {
                _viewmodel.LegacyBootOrder.Clear();
                _viewmodel.LegacyBootOrder.AddRange(_viewmodel.BootOrderCollectionInView);
                _viewmodel.BootOrderCollectionInView.Clear();
                _viewmodel.UefiBootOrder.ForEach(item => _viewmodel.BootOrderCollectionInView.Add(item.Clone()));
            }

        }


        //Event handler for remove button in each denice row clicked
        private void OnDevicerowRemove(object sender, RoutedEventArgs e)
        {
            // Removal uses the row whose button was clicked, found through the button's DataContext.
            if (_viewmodel.BootListType == BootOrderType.NOTSET)
            {
                App.Instance.ShowWindowAlert("L_ErrorMsg_SelectBootOrderType");
                return;
            }
            var clickedElement = sender as FrameworkElement;
            var clickedRow = clickedElement != null ? clickedElement.DataContext as BootOrder : null;
            // IndexOf returns -1 when the row is not in the collection, and the method then does
            // nothing.
            var selectedIndex = clickedRow != null ? _viewmodel.BootOrderCollectionInView.IndexOf(clickedRow) : -1;
            if (selectedIndex < 0)
                return;
            _viewmodel.RemoveAt(selectedIndex);
        }


        //Event handler for Save button clicked
        private void OnSaveBootOrder(object sender, RoutedEventArgs e)
        {
            // Duplicate names are gathered per list: legacy ones go into the string that starts
            // with the LEGACY label, and UEFI ones into the string that starts with the UEFI
            // label.
            bool duplicateLegacyEntries = false;
            bool duplicateUefiEntries = false;
            List<string> listShortForm = new List<string>();
            string duplicateEntiesStr = string.Empty;
            string duplicateLegacyEntriesStr = "UEFI: (";
            string duplicateUefiEntriesStr = "LEGACY: (";
            int legacyCounter = 0;
            int uefiCounter = 0;

            if (_viewmodel.BootListType == BootOrderType.NOTSET)
            {
                App.Instance.ShowWindowAlert("L_ErrorMsg_SelectBootOrderType");
                return;
            }

            // The visible rows hold only the list of the current type, so they are copied back
            // into it before validating; the other list keeps what was stored when the type was
            // last switched.
            if (_viewmodel.BootListType == BootOrderType.LEGACY)
            {
                _viewmodel.LegacyBootOrder.Clear();
                _viewmodel.LegacyBootOrder.AddRange(_viewmodel.BootOrderCollectionInView);
            }
            else if (_viewmodel.BootListType == BootOrderType.UEFI)
            {
                _viewmodel.UefiBootOrder.Clear();
                _viewmodel.UefiBootOrder.AddRange(_viewmodel.BootOrderCollectionInView);
            }

            if (_viewmodel.BootListType == BootOrderType.NOTSET)
            {
                App.Instance.ShowWindowAlert("L_ErrorMsg_SelectBootOrderType");
                return;
            }

            // Saving is refused only when both lists are empty and no active list type is set.
            if ((_viewmodel.LegacyBootOrder.Count == 0) && (_viewmodel.UefiBootOrder.Count == 0) && (_viewmodel.ActiveBootListType == BootOrderType.NOTSET))
            {
                App.Instance.ShowWindowAlert("L_ErrorMsg_AtLeastOneDeviceRequired");
                return;
            }

            // Find duplicate legacy & UEFI entries
            foreach (var item in _viewmodel.LegacyBootOrder)
            {
                // Distinct Shortform values are collected first, so each duplicate name is
                // reported once.
                if (!listShortForm.Contains(item.Shortform))
                    listShortForm.Add(item.Shortform);
            }

            foreach (var shortForm in listShortForm)
            {
                // Duplicates are checked within each list only; the same Shortform in both lists
                // passes.
                if (_viewmodel.LegacyBootOrder.Where(b => b.Shortform == shortForm).Count() > 1)
                {
                    duplicateLegacyEntries = true;
                    if (legacyCounter > 0)
                        duplicateUefiEntriesStr += ", ";
                    duplicateUefiEntriesStr += shortForm;
                    legacyCounter++;
                }
            }

            listShortForm.Clear();

            if (duplicateLegacyEntries)
                duplicateEntiesStr = duplicateUefiEntriesStr + ")";

            foreach (var item in _viewmodel.UefiBootOrder)
            {
                if (!listShortForm.Contains(item.Shortform))
                    listShortForm.Add(item.Shortform);
            }

            foreach (var shortForm in listShortForm)
            {
                if (_viewmodel.UefiBootOrder.Where(b => b.Shortform == shortForm).Count() > 1)
                {
                    duplicateUefiEntries = true;
                    // legacyCounter is reused here so that one comma separates the legacy group
                    // from the UEFI group. Example: legacy A, A, B, B and UEFI C, C give "LEGACY:
                    // (A, B), UEFI: (C)".
                    if (legacyCounter > 0)
                    {
                        duplicateEntiesStr += ", ";
                        legacyCounter = 0;
                    }
                    if (uefiCounter > 0)
                        duplicateLegacyEntriesStr += ", ";
                    duplicateLegacyEntriesStr += shortForm;
                    uefiCounter++;
                }
            }
            if (duplicateUefiEntries)
                duplicateEntiesStr += duplicateLegacyEntriesStr + ")";

            if (duplicateUefiEntries || duplicateLegacyEntries)
            {
                App.Instance.ShowWindowAlertFormat("L_WarningDuplicateEntry", duplicateEntiesStr);
                return;
            }


            // Commit runs only after validation passes. Clearing IsDataModified and setting
            // DialogResult true let BootOrderView_Closing close the window without asking.
            _viewmodel.Commit();
            _viewmodel.IsDataModified = false;
            _window.DialogResult = true;

        }

        private void OnDeviceTypeComboLoad(object sender, RoutedEventArgs e)
        {

        }
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void uiDataGrid_Drop(object sender, DragEventArgs e)
        {
            Console.WriteLine("uiDataGrid_Drop Count: " + uiDataGrid.Items.Count.ToString());
            Console.WriteLine("uiDataGrid_Drop Row Index: " + rowIndex.ToString());

            // rowIndex comes from the last left press; -1 means that press was not on a row.
            if (rowIndex < 0)
                return;
            int currentRowIndex = GetCurrentRowIndex(e.GetPosition);

            Console.WriteLine("uiDataGrid_Drop Index: " + currentRowIndex.ToString());

            if (currentRowIndex < 0)
                return;

            // Dropping onto the starting row changes nothing.
            if (currentRowIndex == rowIndex)
                return;

            if (currentRowIndex == uiDataGrid.Items.Count)
            {
                MessageBox.Show("This row-index cannot be drop");
                return;
            }

            // Perform the drop and insert it at the desire index
            var indexToModify = _viewmodel.BootOrderCollectionInView[rowIndex];
            // The item is removed and then inserted at the target index. With rows A, B, C, D,
            // dragging row 0 onto row 2 gives B, C, A, D, so the item lands at the drop row's
            // index.
            _viewmodel.BootOrderCollectionInView.RemoveAt(rowIndex);
            _viewmodel.BootOrderCollectionInView.Insert(currentRowIndex, indexToModify);
        }

        /// <summary>
        /// Index of the row under the last left press, shared by the press handler and the drop
        /// handler; -1 when there is none.
        /// </summary>
        private int rowIndex = -1;
        #endregion



        #region DragDrop

        //Event handler for Drag & Drop
        public delegate Point GetPosition(IInputElement element);

        /// <summary>
        /// A drag starts only when the press is on a row and isOnImage has been set by the
        /// OnRowDrag handlers. DragDrop.DoDragDrop blocks until the drag ends, so uiDataGrid_Drop
        /// runs before it returns.
        /// </summary>
        private void uiDataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            rowIndex = GetCurrentRowIndex(e.GetPosition);
            Console.WriteLine("uiDataGrid_PreviewMouseLeftButtonDown Row Index: " + rowIndex.ToString() + isOnImage.ToString());
            if (rowIndex < 0)
                return;

            if (!isOnImage)
                return;

            uiDataGrid.SelectedIndex = rowIndex;

            // Fire Drag Drop
            BootOrder selectedRow = uiDataGrid.Items[rowIndex] as BootOrder;
            if (selectedRow == null)
            {
                Console.WriteLine("uiDataGrid_PreviewMouseLeftButtonDown Selected row is null");
                return;
            }

            DragDropEffects dragdropeffects = DragDropEffects.Move;

            if (DragDrop.DoDragDrop(uiDataGrid, selectedRow, dragdropeffects)
                                != DragDropEffects.None)
            {
                Console.WriteLine("uiDataGrid_PreviewMouseLeftButtonDown Success");

                // The dragged object is selected again at its new position.
                uiDataGrid.SelectedItem = selectedRow;

            }
            else
                Console.WriteLine("uiDataGrid_PreviewMouseLeftButtonDown Failure");
        }

        private bool GetMouseTargetRow(Visual theTarget, GetPosition position)
        {
            // GetDescendantBounds is in the element's own coordinates, so the pointer position is
            // taken relative to the same element before the containment test.
            Rect rect = VisualTreeHelper.GetDescendantBounds(theTarget);
            Point point = position((IInputElement)theTarget);
            return rect.Contains(point);
        }

        private DataGridRow GetRowItem(int index)
        {
            // Containers exist only after generation. A row without a realized container yields
            // null and is skipped by GetCurrentRowIndex.
            if (uiDataGrid.ItemContainerGenerator.Status
                    != GeneratorStatus.ContainersGenerated)
                return null;

            return uiDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        private int GetCurrentRowIndex(GetPosition pos)
        {
            // Rows are checked in order, and the first one whose bounds contain the pointer wins;
            // the result is -1 if none matches, including for an empty grid.
            int curIndex = -1;
            for (int i = 0; i < uiDataGrid.Items.Count; i++)
            {
                DataGridRow itm = GetRowItem(i);
                if (itm != null && GetMouseTargetRow(itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Both overloads set isOnImage, so either a button press or a move over the wired element
        /// counts; OnRowDragLeave clears it.
        /// </summary>
        private void OnRowDrag(object sender, MouseButtonEventArgs e)
        {
            isOnImage = true;
        }
        private void OnRowDrag(object sender, MouseEventArgs e)
        {
            isOnImage = true;
        }

        private void OnRowDragLeave(object sender, MouseEventArgs e)
        {
            isOnImage = false;
        }
        #endregion


        #region Private_Variables
        /// <summary>
        /// Shared view model from App.Instance.MainViewModel; null in the designer.
        /// </summary>
        private BootOrderViewModel _viewmodel = null;

        private Window _window = null;
        private bool _isLoaded = false;
        /// <summary>
        /// Gates whether a left press on a row may start a drag.
        /// </summary>
        private bool isOnImage = false;
        #endregion
    }
}
