using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Product;

/// <summary>
/// Sets the order of the specification's rows, given as instance id to position; an empty order
/// restores the default order.
/// </summary>
public sealed class SetSpecificationOrderCommand : IRepositoryCommand<EmptyOutput>
{
    public SetSpecificationOrderCommand(ViewId specificationViewId, IReadOnlyDictionary<InstanceId, int> newSpecificationOrder)
    {
        Guard.ThrowIf.Argument.IsNull(newSpecificationOrder);

        SpecificationViewId = specificationViewId;
        NewSpecificationOrder = newSpecificationOrder;
    }

    public ViewId SpecificationViewId { get; }

    public IReadOnlyDictionary<InstanceId, int> NewSpecificationOrder { get; }

    public string Name => nameof(SetSpecificationOrderCommand);
}
