/*
 * Exposes an ObservableCollection of Filter objects as a dependency property on an element that
 * implements IFilterHelper, so the collection can be set or bound from XAML.
 */
using System.Collections.ObjectModel;
using System.Windows;
using ControlLibrary.Interfaces;
using ControlLibrary.Utils;

namespace CCTK.UtilityClasses
{
    public class FilterHelper : FrameworkElement, IFilterHelper
    {
        /// <summary>
        /// No default value is registered, so Collection is null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty CollectionProperty = DependencyProperty.Register(nameof(Collection), typeof(ObservableCollection<Filter>), typeof(FilterHelper));
        public ObservableCollection<Filter> Collection
        {
            get { return (ObservableCollection<Filter>)GetValue(CollectionProperty); }
            set { SetValue(CollectionProperty, value); }
        }
    }
}
