using System;
using System.Globalization;
using System.Windows.Input;

namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 带参数的命令. A command parameter that is not already a T is converted, so a page number
    /// given as text in XAML ("2") reaches a RelayCommand&lt;int&gt; as 2.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public RelayCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(ConvertParameter(parameter));
        }

        private static T ConvertParameter(object parameter)
        {
            if (parameter is T value)
                return value;
            if (parameter == null)
                return default(T);
            // Text and other IConvertible values, e.g. "2" for an int; anything else throws here.
            return (T)Convert.ChangeType(parameter, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
