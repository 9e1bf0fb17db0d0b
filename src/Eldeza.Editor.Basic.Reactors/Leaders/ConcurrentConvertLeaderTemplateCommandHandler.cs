/*
 * Splits leader template products that hold several leaders into single-leader products, all
 * inside one write transaction. Each template product that is not already one view with one leader
 * is handled like this. The first leader found stays on the original. Every other leader gets a
 * full clone of the product, stripped down to that leader and its view. The original is stripped
 * last. A template product without any leader is marked deprecated instead.
 */
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentConvertLeaderTemplateCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertLeaderTemplatesCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly ICloner _cloner;

    public ConcurrentConvertLeaderTemplateCommandHandler(IConcurrentRepository repository, ICloner cloner)
    {
        Guard.ThrowIf.Argument.IsNull(cloner);
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
        _cloner = cloner;
    }

    /// <summary>
    /// The transaction result is not inspected, so the command is always reported as handled with
    /// an EmptyOutput.
    /// </summary>
    public bool TryHandle(ConvertLeaderTemplatesCommand input, out EmptyOutput output)
    {
        _repository.TryExecuteTransaction(ConvertLeaderTemplates, TransactionDescription.ConvertLeaderTemplates);
        output = new EmptyOutput();
        return true;
    }

    private void ConvertLeaderTemplates(RepositoryWriteAccess connection)
    {
        var products = connection
            .GetProducts(ObjectAccessStrategy.Available)
            .ToReadOnly();

        foreach (var product in products)
        {
            if (product.ContainsPredefinedFamilies<ILeaderTemplate>() && !IsValidTemplateProduct(product))
            {
                var viewId = ViewId.Empty;
                var leaderId = FamilyId.Empty;

                foreach (var view in product.ModelViews)
                {
                    foreach (var productLeader in view.GetPredefinedFamilies<ILeaderBase>())
                    {
                        // Empty ids mean no leader has been kept yet, so the first leader met
                        // stays on the original and each later one is cloned. Example: views A
                        // {L1, L2} and B {L3} leave the original with A/L1 and produce clones with
                        // A/L2 and B/L3.
                        if (viewId.IsEmpty && leaderId.IsEmpty)
                        {
                            viewId = view.Id;
                            leaderId = productLeader.Id;
                            continue;
                        }

                        CloneProduct(connection, product, view, productLeader.AsRepositoryObject());
                    }
                }

                // No view had any leader, so the product is flagged deprecated rather than
                // cleared.
                if (viewId.IsEmpty && leaderId.IsEmpty)
                {
                    product.TryAddPredefinedFamily<IDeprecatedObject>(out _);
                    continue;
                }

                // The original is stripped only after the loop, so every clone was taken from the
                // full product and still holds the leader it must keep.
                ClearProductExceptViewAndLeader(product, viewId, leaderId);
            }
        }
    }

    /// <summary>
    /// True only when the product has a single model view and that view holds exactly one
    /// ILeaderBase family.
    /// </summary>
    private bool IsValidTemplateProduct(IProduct templateProduct)
    {
        return templateProduct.ModelViews.TryGetSingle(out var modelView) &&
               modelView.GetPredefinedFamilies<ILeaderBase>().Count() == 1;
    }

    private void CloneProduct(RepositoryWriteAccess connection, IProduct sourceProduct, IProductView view, IPredefinedFamily leader)
    {
        // The clone map translates the source view and leader into their copies, so the stripping
        // step uses ids that belong to the clone.
        var cloneMap = _cloner.CloneModel(connection.GetCloningRepositoryAccess(), sourceProduct.AsReadOnly(), new CloningParameters());

        var clonedProduct = cloneMap.GetClone<IProduct>(sourceProduct);
        var viewId = cloneMap.GetClone<IProductView>(view).Id;
        var leaderId = cloneMap.GetClone<IPredefinedFamily>(leader).Id;

        ClearProductExceptViewAndLeader(clonedProduct, viewId, leaderId);
    }

    /// <summary>
    /// Removes every other view and, inside the kept view, every other ILeaderBase family; families
    /// that are not leaders remain.
    /// </summary>
    private void ClearProductExceptViewAndLeader(IProduct product, ViewId exceptionalViewId, FamilyId exceptionalLeaderId)
    {
        foreach (var view in product.ModelViews)
        {
            if (view.Id != exceptionalViewId)
            {
                product.RemoveView(view);
                continue;
            }

            foreach (var leader in view.GetPredefinedFamilies<ILeaderBase>())
            {
                if (leader.Id != exceptionalLeaderId)
                {
                    view.RemoveFamily(leader);
                }
            }
        }
    }
}
