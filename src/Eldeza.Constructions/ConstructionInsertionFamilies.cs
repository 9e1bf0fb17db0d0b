/*
 * Extension methods that return the IConstruction predefined family of a construction insertion,
 * in a read-only or an editable form. A missing family fails an invariant instead of returning
 * null.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions;

public static class ConstructionInsertionFamilies
{
    public static ReadOnlyProductInstancePredefinedFamily<IConstruction> GetConstructionFamily(
        this IReadOnlyProductInstance constructionInsertion)
    {
        Guard.ThrowIf.Argument.IsNull(constructionInsertion);

        ReadOnlyProductInstancePredefinedFamily<IConstruction> construction;
        Guard.ThrowIf.Invariant.Failed(
            constructionInsertion.TryGetPredefinedFamilyByBaseType(out construction),
            "The construction insertion has a construction family");

        return construction;
    }

    /// <summary>
    /// Editable counterpart, used for writes, with the same null guard and the same invariant on
    /// the family being present.
    /// </summary>
    public static ProductInstancePredefinedFamily<IConstruction> GetConstructionFamily(
        this IProductInstance constructionInsertion)
    {
        Guard.ThrowIf.Argument.IsNull(constructionInsertion);

        ProductInstancePredefinedFamily<IConstruction> construction;
        Guard.ThrowIf.Invariant.Failed(
            constructionInsertion.TryGetPredefinedFamilyByBaseType(out construction),
            "The construction insertion has a construction family");

        return construction;
    }
}
