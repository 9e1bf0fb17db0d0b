/*
 * Creates a new repository product as a construction of the requested kind. The kind selects which
 * construction family is added, and that family receives the name and number. A product-name
 * family gets a formula over that family, and a space graphic model family gets an identity
 * transformation.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

/// <summary>
/// Creates construction products from specified construction properties.
/// </summary>
public static class ConstructionProductFactory
{
    /// <summary>
    /// Creates a construction product.
    /// </summary>
    /// <param name="access">The repository access.</param>
    /// <param name="kind">Construction kind.</param>
    /// <param name="name">The name of a construction.</param>
    /// <param name="number">The number of a construction.</param>
    /// <returns>New construction.</returns>
    public static IProduct Create(IRepositoryAccess access, ConstructionKind kind, string name, string number)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        // Name must be non-empty, while number only has to be non-null and may be empty.
        Guard.ThrowIf.Argument.IsNullOrEmpty(name);
        Guard.ThrowIf.Argument.IsNull(number);
        // Any value outside the four handled kinds, such as an out-of-range integer cast to the
        // enum, throws InvalidEnumArgumentException.
        return kind switch
        {
            ConstructionKind.Level => CreateConstructionProduct<INewLevel>(access, name, number),
            ConstructionKind.Building => CreateConstructionProduct<INewBuilding>(access, name, number),
            ConstructionKind.BuildingSection => CreateConstructionProduct<INewBuildingSection>(access, name, number),
            ConstructionKind.Custom => CreateConstructionProduct<ICustomConstruction>(access, name, number),
            _ => throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(ConstructionKind)),
        };
    }

    private static IProduct CreateConstructionProduct<TConstruction>(IRepositoryAccess access, string name, string number)
        where TConstruction : class, IConstruction
    {
        IProduct product = access.NewProduct();
        // The returned family is used twice: for setting name and number, and as the presence the
        // name formula refers to.
        var constructionFamily = product.AddFamilyOrThrow<TConstruction>();
        constructionFamily.EditableFacade()
            .SetProperty(c => c.Name, name)
            .SetProperty(c => c.Number, number);

        // The product name is set as a formula over the construction family rather than as a
        // literal. The formula text comes from string.Format, with the lambda's c.Name and
        // c.Number inserted as the two StringJoin arguments.
        product.AddFamilyOrThrow<IProductName>()
            .EditableFacade()
            .SetFormulaValue(p => p.Name, constructionFamily.AsPresence(), c => string.Format("StringJoin({0}, {1})", c.Name, c.Number));

        // The new construction starts with an identity transformation.
        product.AddFamilyOrThrow<ISpaceGraphicModel>()
            .EditableFacade()
            .SetProperty(m => m.Transformation, TransformationMatrix.Identity);
        return product;
    }
}
