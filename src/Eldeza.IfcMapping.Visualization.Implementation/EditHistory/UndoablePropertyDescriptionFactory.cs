/*
 * Creates undoable wrappers around property descriptions, and every wrapper made by one factory
 * shares the same edit history. The container registration attribute ties the factory's lifetime
 * to the project-tagged scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class UndoablePropertyDescriptionFactory : IUndoablePropertyDescriptionFactory
{
    private readonly IConcurrentEditHistory _editHistory;

    public UndoablePropertyDescriptionFactory(IConcurrentEditHistory editHistory)
    {
        Guard.ThrowIf.Argument.IsNull(editHistory);

        _editHistory = editHistory;
    }

    public IPropertyDescription Create(IPropertyDescription original)
    {
        // Null is rejected here, before it can reach the wrapper's own check.
        Guard.ThrowIf.Argument.IsNull(original);

        // Each call builds a new wrapper, and passing a wrapper back in nests it again.
        return new UndoablePropertyDescription(original, _editHistory);
    }
}
