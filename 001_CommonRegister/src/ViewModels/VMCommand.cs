/*
 * Wraps an action and an optional predicate as a WPF ICommand; with no predicate the command can
 * always execute.
 */
using System;
using System.Windows.Input;

namespace CommonRegister.ViewModels
{
	/// <summary>
	/// 默认数据模型实现 ICommand
	/// </summary>
	internal class VMCommand : ICommand
	{
		Func<object, bool> _canExecute;
		Action<object> _execute;

		public event EventHandler CanExecuteChanged
		{
			// Handlers join CommandManager.RequerySuggested only when a predicate exists, because
			// without one the answer never changes.
			add { if (_canExecute != null) CommandManager.RequerySuggested += value; }
			remove { if (_canExecute != null) CommandManager.RequerySuggested -= value; }
		}

		public VMCommand(Action<object> execute)
			: this(execute, null)
		{
		}

		public VMCommand(Action<object> execute, Func<object, bool> canExecute)
		{
			_execute = execute;
			_canExecute = canExecute;
		}



		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute(parameter);
		}
		public void Execute(object parameter)
		{
			// Execute re-checks the predicate, so direct calls are ignored while the command is
			// disabled.
			if (_execute != null && CanExecute(parameter))
				_execute(parameter);
		}
	}
}
