using System.Collections.Generic;
using ControlLibrary.MVVM;
using Xunit;

namespace CCTK.Tests
{
    /// <summary>
    /// The property-change handler registry that the view models' edit/revert rests on: a handler
    /// registered under a name runs, after the value is set, whenever any view model raises that
    /// name.
    /// </summary>
    public class ViewModelPropertyChangeHandlerTests
    {
        /// <summary>
        /// A view model shaped like the program's: the setter stores the value, then raises.
        /// </summary>
        private class EditableViewModel : ViewModelBase
        {
            private bool _isEditing;

            public bool IsEditingForRegistryTest
            {
                get { return _isEditing; }
                set
                {
                    _isEditing = value;
                    OnPropertyChanged("IsEditingForRegistryTest");
                }
            }
        }

        [Fact]
        public void OnPropertyChanged_RunsHandlersOfThatName_WithTheRaisingViewModel_AfterBindings()
        {
            var calls = new List<string>();
            var first = new EditableViewModel();
            var second = new EditableViewModel();
            first.PropertyChanged += (s, e) => calls.Add("binding:" + e.PropertyName);

            ViewModelPropertyChangeHandler.RegisterHandler("IsEditingForRegistryTest", vm =>
                calls.Add((vm == first ? "first:" : vm == second ? "second:" : "other:") +
                          ((EditableViewModel)vm).IsEditingForRegistryTest));

            first.IsEditingForRegistryTest = true;
            second.IsEditingForRegistryTest = true;
            second.IsEditingForRegistryTest = false;
            first.OnPropertyChanged("SomeOtherName");

            Assert.Equal(new[]
            {
                "binding:IsEditingForRegistryTest", "first:True",
                "second:True",
                "second:False",
                "binding:SomeOtherName"
            }, calls);
        }
    }
}
