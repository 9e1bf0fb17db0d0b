using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands.Resources;

namespace Eldeza.Ventilation.Commands;

/// <summary>
/// Fills the default speed-to-colour table into every system enter that has none.
/// </summary>
public sealed class ConvertVentilationSystemEntersCommand : IRepositoryCommand<EmptyOutput>
{
    public string Name => Strings.ConvertVentilationSystemEntersCommand;
}
