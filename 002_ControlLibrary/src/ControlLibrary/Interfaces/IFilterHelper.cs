/*
 * Requires implementers to expose a replaceable, change-notifying collection of Filter items.
 */
using ControlLibrary.Utils;
using System.Collections.ObjectModel;

namespace ControlLibrary.Interfaces
{
    public interface IFilterHelper
    {
        ObservableCollection<Filter> Collection { get; set; }
    }
}
