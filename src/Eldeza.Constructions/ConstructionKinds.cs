using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions;

/// <summary>
/// Extracts own (excluding parents) <see cref="ConstructionKind">construction kinds</see> of construction products.
/// </summary>
public static class ConstructionKinds
{
    // Every kind with the construction family that identifies it.
    private static readonly ConstantList<KindFamily> KindFamilies = ConstantList.Create
    (
        KindFamily.Of<INewLevel>(ConstructionKind.Level),
        KindFamily.Of<INewBuilding>(ConstructionKind.Building),
        KindFamily.Of<ICustomConstruction>(ConstructionKind.Custom),
        KindFamily.Of<INewBuildingSection>(ConstructionKind.BuildingSection)
    );

    /// <summary>
    /// Gets the own kind of a construction product: the kind whose construction family the product holds.
    /// </summary>
    /// <param name="constructionProduct">A construction product.</param>
    public static ConstructionKind GetKind(this IReadOnlyProduct constructionProduct)
    {
        Guard.ThrowIf.Argument.IsNull(constructionProduct);

        foreach (KindFamily kindFamily in KindFamilies)
        {
            if (kindFamily.IsFamilyOf(constructionProduct))
            {
                return kindFamily.Kind;
            }
        }

        throw new InvalidOperationException("A construction product holds a construction kind's family");
    }

    /// <summary>
    /// The kind of a construction product whose construction family is of the given type (as a product description's
    /// construction presence gives it).
    /// </summary>
    public static ConstructionKind GetKind(Type constructionFamilyType)
    {
        Guard.ThrowIf.Argument.IsNull(constructionFamilyType);

        foreach (KindFamily kindFamily in KindFamilies)
        {
            if (kindFamily.FamilyType.IsAssignableFrom(constructionFamilyType))
            {
                return kindFamily.Kind;
            }
        }

        throw new InvalidOperationException("A construction product holds a construction kind's family");
    }

    private sealed class KindFamily
    {
        private KindFamily(
            ConstructionKind kind,
            Type familyType,
            Func<IReadOnlyProduct, bool> isFamilyOf)
        {
            Kind = kind;
            FamilyType = familyType;
            IsFamilyOf = isFamilyOf;
        }

        internal ConstructionKind Kind { get; }
        internal Type FamilyType { get; }
        internal Func<IReadOnlyProduct, bool> IsFamilyOf { get; }

        /// <summary>
        /// The predicate is a closure over the generic type, so lookups do not need reflection on
        /// FamilyType.
        /// </summary>
        internal static KindFamily Of<TConstruction>(
            ConstructionKind kind)
            where TConstruction : class,
            IConstruction =>
            new(
                kind,
                typeof(TConstruction),
                product => product.ContainsPredefinedFamilies<TConstruction>()
            );
    }
}
