using System;
using System.Windows.Input;

namespace Constructor.ViewModels
{
    /// <summary>
    /// A command that takes a parameter of type T; any other parameter (WPF passes null before
    /// the CommandParameter binds) disables it and is never passed to the action.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => parameter is T value && (canExecute?.Invoke(value) ?? true);

        public void Execute(object parameter)
        {
            if (parameter is T value)
                execute(value);
        }
    }
}
