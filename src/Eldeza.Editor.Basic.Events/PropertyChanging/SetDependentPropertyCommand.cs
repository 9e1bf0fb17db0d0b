/*
 * Links a dependent field to an origin field in a repository command whose output is EmptyOutput.
 * The base class stores the dependent field.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.PropertyChanging;

public sealed class SetDependentPropertyCommand : DependentPropertyCommand, IRepositoryCommand<EmptyOutput>
{
    public SetDependentPropertyCommand(InstanceFieldId originFieldId, InstanceFieldId dependentFieldId) : base(
        dependentFieldId)
    {
        // No guard runs on either field id, and both are stored as passed.
        OriginFieldId = originFieldId;
    }

    public string Name => Resources.Strings.SetDependentPropertyCommand;
    public InstanceFieldId OriginFieldId { get; }
}
