// Stands in for ActionCommand of the Blend SDK's Microsoft.Expression.Interactions (not served).
using System;
using System.Windows.Input;

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>
    /// A command that runs the given action with the command parameter; it can always execute.
    /// </summary>
    public sealed class ActionCommand : ICommand
    {
        private readonly Action<object> _action;

        public ActionCommand(Action<object> action)
        {
            _action = action ?? throw new ArgumentNullException(nameof(action));
        }

        /// <summary>
        /// A command that runs the given action, whatever its parameter.
        /// </summary>
        public ActionCommand(Action action)
        {
            ArgumentNullException.ThrowIfNull(action);
            _action = _ => action();
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _action(parameter);
    }
}
