using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Families;

/// <summary>
/// Resets families made by templates (graphic symbols, leaders, table stamp parts) back to their templates.
/// </summary>
public interface IResetFamiliesByTemplateCommand : IRepositoryCommand<EmptyOutput>
{
    /// <summary>
    /// The families to reset, by kind.
    /// </summary>
    FamilyByTemplateIds FamiliesToReset { get; }
}
