/*
 * Base class holding the dependent field that the three commands deriving from it target.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.PropertyChanging;

public abstract class DependentPropertyCommand
{
    protected DependentPropertyCommand(InstanceFieldId dependentFieldId)
    {
        DependentFieldId = dependentFieldId;
    }

    public InstanceFieldId DependentFieldId { get; }
}
