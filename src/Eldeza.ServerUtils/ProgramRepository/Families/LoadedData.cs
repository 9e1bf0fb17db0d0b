/*
 * Holds the immutable result of one repository load: either program families or product model ids,
 * never both when built through its factories. ApplyForAllData lets a caller visit both kinds
 * through separate callbacks that share one context value.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

internal readonly struct LoadedData
{
    /// <summary>
    /// This is the shared result for a load that found nothing. Both lists are empty, so
    /// ApplyForAllData calls neither callback.
    /// </summary>
    public static readonly LoadedData Empty = new LoadedData(ConstantList<ProgramFamilyData>.Empty,
        ConstantList<ModelId>.Empty);

    public static LoadedData CreateFromFamilies(ConstantList<ProgramFamilyData> families)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(families.IsValid, nameof(families));

        return new LoadedData(families, ConstantList<ModelId>.Empty);
    }

    public static LoadedData CreateFromProducts(ConstantList<ModelId> productIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(productIds.IsValid, nameof(productIds));

        return new LoadedData(ConstantList<ProgramFamilyData>.Empty, productIds);
    }

    /// <summary>
    /// All families are visited first, passing each family's facade id, and then all product ids,
    /// each with the same context value. Null callbacks throw even when both lists are empty.
    /// </summary>
    public void ApplyForAllData<TContext>(Action<FamilyFacadeId, TContext> familyAction,
        Action<ModelId, TContext> productAction, TContext context)
    {
        Guard.ThrowIf.Argument.IsNull(productAction, nameof(productAction));
        Guard.ThrowIf.Argument.IsNull(familyAction, nameof(familyAction));

        foreach (ProgramFamilyData family in _families)
        {
            familyAction(family.Data.FacadeId, context);
        }

        foreach (ModelId productId in _products)
        {
            productAction(productId, context);
        }
    }

    private LoadedData(ConstantList<ProgramFamilyData> families, ConstantList<ModelId> products)
    {
        _families = families;
        _products = products;
    }

    private readonly ConstantList<ProgramFamilyData> _families;
    private readonly ConstantList<ModelId> _products;
}
