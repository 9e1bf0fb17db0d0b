/*
 * Sets the order of a specification view as one repository transaction. TryHandle passes Execute
 * to TryExecuteTransaction with a shared TransactionInfo and returns that call's result. Execute
 * finds the view, gets or creates its order family and writes the new order into it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ViewDocuments;

namespace Eldeza.Editor.Basic.Reactors.Product;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentSetSpecificationOrderCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, SetSpecificationOrderCommand>
{
    /// <summary>
    /// Every run of this command uses this same description and mode.
    /// </summary>
    private static readonly TransactionInfo TransactionInfo = new (
        TransactionDescription.SetSpecificationOrder,
        TransactionMode.Default
    );

    private readonly IConcurrentRepository _concurrentRepository;

    public ConcurrentSetSpecificationOrderCommandHandler(IConcurrentRepository concurrentRepository)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);
        _concurrentRepository = concurrentRepository;
    }
    
    public bool TryHandle(SetSpecificationOrderCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        // The output carries no data, so the bool from the transaction attempt is the only result.
        output = default;
        return _concurrentRepository.TryExecuteTransaction(
            access => Execute(input, access),
            TransactionInfo
        );
    }

    private static void Execute(SetSpecificationOrderCommand command, RepositoryWriteAccess writeAccess)
    {
        // An id that does not resolve to a specification view ends the body with no change.
        if (!writeAccess.TryGetProductView(command.SpecificationViewId, out ISpecificationView specificationView))
            return;
        ViewPredefinedFamily<ISpecificationOrder> specificationOrderFamily;
        // The existing order family is reused, and a new one is added only when none exists. If
        // adding fails too, nothing is written.
        if (
            !specificationView.TryGetPredefinedFamily(out specificationOrderFamily)
            && !specificationView.TryAddPredefinedFamily(out specificationOrderFamily)
        )
        {
            return;
        }
        // The new order is written through the family's editable facade.
        specificationOrderFamily
            .EditableFacade()
            .SetProperty(f => f.Order, command.NewSpecificationOrder);
    }
}
