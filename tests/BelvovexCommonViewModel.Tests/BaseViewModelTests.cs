using System.Collections.Generic;
using System.Windows.Input;
using Belvovex.Common.ViewModel;
using Xunit;

namespace BelvovexCommonViewModel.Tests
{
    public class BaseViewModelTests
    {
        private class Sample : BaseViewModel
        {
            private int _value;
            public int Value
            {
                get => _value;
                set { _value = value; OnPropertyChanged(nameof(Value)); }
            }
            public ICommand NewCommand(System.Action action) => new Command(action);
            public static void SetEnabled(ICommand command, bool enabled) => ((Command)command).Enabled = enabled;
        }

        [Fact]
        public void PropertyChangedCarriesThePropertyName()
        {
            var vm = new Sample();
            var names = new List<string>();
            vm.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            vm.Value = 5;
            Assert.Equal(new[] { "Value" }, names);
        }

        [Fact]
        public void CommandRunsWhateverEnabledIsAndCanExecuteFollowsEnabled()
        {
            int runs = 0;
            var command = new Sample().NewCommand(() => runs++);
            Assert.True(command.CanExecute(null));
            Sample.SetEnabled(command, false);
            Assert.False(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void CanExecuteChangedFiresOnlyOnARealChange()
        {
            var command = new Sample().NewCommand(() => { });
            int raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;
            Sample.SetEnabled(command, true);
            Assert.Equal(0, raised);
            Sample.SetEnabled(command, false);
            Sample.SetEnabled(command, false);
            Assert.Equal(1, raised);
        }
    }
}
