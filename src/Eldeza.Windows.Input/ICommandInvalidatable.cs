using System.Windows.Input;

namespace Eldeza.Windows.Input;

/// <summary>
/// A command that can be told to ask its execution status again.
/// </summary>
public interface ICommandInvalidatable : ICommand
{
    /// <summary>
    /// Asks the execution status again and raises <see cref="ICommand.CanExecuteChanged"/> when it changed.
    /// </summary>
    void Invalidate();
}
