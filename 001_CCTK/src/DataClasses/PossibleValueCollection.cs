/*
 * Observable collection of possible values, with a string shortcut for adding entries.
 */
using System.Collections.ObjectModel;

namespace CCTK.DataClasses;

public class PossibleValueCollection : ObservableCollection<PossibleValue>
{
    public void Add(string value, string optionName = "optionName")
    {
        // For example, Add("On") with the default option name gives AutomationValueId
        // "optionName_On".
        Add(new PossibleValue { Value = value, AutomationValueId = optionName + "_" + value });
    }
}
