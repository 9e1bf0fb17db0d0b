/*
 * Holds the immutable inputs and results for analyzing and converting old buildings and levels. An
 * analysis describes each product through an AnalyzedProduct: its old building and level
 * instances, the instances of other analyzed products placed directly in it, and one of three
 * root-construction states. A static factory chooses the state: a root construction with an
 * optional replacement error, no root construction, or an insertion error.
 * AnalyzeOldBuildingsAndLevelsCommand requests the analysis and takes no input.
 * ConvertOldBuildingsAndLevelsCommand carries the new top constructions and the supplemented
 * existing constructions to apply. Every constructor and factory rejects invalid list structs and
 * null references before it stores anything.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.PlanarGeometry;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Functional;
using Eldeza.RepositoryCommands.Base;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands.Resources;

namespace Eldeza.Constructions.Commands.OldLevelsConversion;

/// <summary>
/// The constructor is private, so callers must use one of the three factories, and each factory
/// sets a fixed combination of the root-construction fields.
/// </summary>
public sealed class AnalyzedProduct
{
    /// <summary>
    /// Set only by WithRootConstruction. The other two factories store null here, so
    /// TryGetRootConstruction returns false for them.
    /// </summary>
    private readonly ExistingConstructionInsertion? _rootConstruction;
    /// <summary>
    /// Only WithRootConstructionInsertionError sets this, and only to a non-empty message. The
    /// other factories store None.
    /// </summary>
    private readonly Optional<string> _rootConstructionInsertionError;
    /// <summary>
    /// Only WithRootConstruction can set this, so a replacement error never exists without a root
    /// construction.
    /// </summary>
    private readonly Optional<string> _rootConstructionReplacementError;

    private AnalyzedProduct(
        ProductId id,
        string name,
        ConstantList<OldBuildingInstance> buildings,
        ConstantList<OldLevelInstance> levels,
        ConstantList<AnalyzedProductInstance> directInstancesOfAnalyzedProducts,
        ExistingConstructionInsertion? rootConstruction,
        Optional<string> rootConstructionReplacementError,
        Optional<string> rootConstructionInsertionError)
    {
        // The id check is made here rather than in the factories, so all three paths validate the
        // id exactly once.
        Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));

        Id = id;
        Name = name;
        Buildings = buildings;
        Levels = levels;
        DirectInstancesOfAnalyzedProducts = directInstancesOfAnalyzedProducts;
        _rootConstruction = rootConstruction;
        _rootConstructionReplacementError = rootConstructionReplacementError;
        _rootConstructionInsertionError = rootConstructionInsertionError;
    }

    public ProductId Id { get; }

    public string Name { get; }

    public ConstantList<OldBuildingInstance> Buildings { get; }

    public ConstantList<OldLevelInstance> Levels { get; }

    public ConstantList<AnalyzedProductInstance> DirectInstancesOfAnalyzedProducts { get; }

    /// <summary>
    /// The caller's replacement error passes through unchanged and may be None. The insertion error
    /// is forced to None, so this state never carries both a root construction and an insertion
    /// error.
    /// </summary>
    public static AnalyzedProduct WithRootConstruction(
        ProductId id,
        string name,
        ConstantList<OldBuildingInstance> buildings,
        ConstantList<OldLevelInstance> levels,
        ConstantList<AnalyzedProductInstance> directInstancesOfAnalyzedProducts,
        ExistingConstructionInsertion rootConstruction,
        Optional<string> rootConstructionReplacementError)
    {
        // A null name, or any list whose IsValid is false, throws here before construction. An
        // empty but valid list is stored as given.
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsStructNotInitialized(buildings.IsValid, nameof(buildings));
        Guard.ThrowIf.Argument.IsStructNotInitialized(levels.IsValid, nameof(levels));
        Guard.ThrowIf.Argument.IsStructNotInitialized(
            directInstancesOfAnalyzedProducts.IsValid,
            nameof(directInstancesOfAnalyzedProducts));
        Guard.ThrowIf.Argument.IsNull(rootConstruction, nameof(rootConstruction));

        return new AnalyzedProduct(
            id,
            name,
            buildings,
            levels,
            directInstancesOfAnalyzedProducts,
            rootConstruction,
            rootConstructionReplacementError,
            Optional<string>.None);
    }

    /// <summary>
    /// Both error fields become None and the root construction is null, so this is the plain state
    /// with nothing to report about a root.
    /// </summary>
    public static AnalyzedProduct WithoutRootConstruction(
        ProductId id,
        string name,
        ConstantList<OldBuildingInstance> buildings,
        ConstantList<OldLevelInstance> levels,
        ConstantList<AnalyzedProductInstance> directInstancesOfAnalyzedProducts)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsStructNotInitialized(buildings.IsValid, nameof(buildings));
        Guard.ThrowIf.Argument.IsStructNotInitialized(levels.IsValid, nameof(levels));
        Guard.ThrowIf.Argument.IsStructNotInitialized(
            directInstancesOfAnalyzedProducts.IsValid,
            nameof(directInstancesOfAnalyzedProducts));

        return new AnalyzedProduct(
            id,
            name,
            buildings,
            levels,
            directInstancesOfAnalyzedProducts,
            null,
            Optional<string>.None,
            Optional<string>.None);
    }

    public static AnalyzedProduct WithRootConstructionInsertionError(
        ProductId id,
        string name,
        ConstantList<OldBuildingInstance> buildings,
        ConstantList<OldLevelInstance> levels,
        ConstantList<AnalyzedProductInstance> directInstancesOfAnalyzedProducts,
        string rootConstructionInsertionError)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsStructNotInitialized(buildings.IsValid, nameof(buildings));
        Guard.ThrowIf.Argument.IsStructNotInitialized(levels.IsValid, nameof(levels));
        Guard.ThrowIf.Argument.IsStructNotInitialized(
            directInstancesOfAnalyzedProducts.IsValid,
            nameof(directInstancesOfAnalyzedProducts));
        // Unlike the replacement error in WithRootConstruction, this message is required and must
        // be neither null nor empty.
        Guard.ThrowIf.Argument.IsNullOrEmpty(rootConstructionInsertionError, nameof(rootConstructionInsertionError));

        return new AnalyzedProduct(
            id,
            name,
            buildings,
            levels,
            directInstancesOfAnalyzedProducts,
            null,
            Optional<string>.None,
            rootConstructionInsertionError);
    }

    /// <summary>
    /// The MaybeNullWhen(false) attribute tells nullable analysis that rootConstruction is null
    /// only when the method returns false.
    /// </summary>
    public bool TryGetRootConstruction([MaybeNullWhen(false)] out ExistingConstructionInsertion rootConstruction)
    {
        rootConstruction = _rootConstruction;
        return rootConstruction is not null;
    }
}

/// <summary>
/// Describes one placed instance by its own id, the product it instantiates and its placement
/// matrix. Both ids must be valid and the placement must not be null, while the mapped construction
/// may be None.
/// </summary>
public sealed class AnalyzedProductInstance
{
    private readonly Optional<ProductInstanceId> _mappedConstruction;

    public AnalyzedProductInstance(
        ProductInstanceId id,
        ProductId product,
        TransformationMatrix placement,
        Optional<ProductInstanceId> mappedConstruction)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));
        Guard.ThrowIf.Argument.IsStructNotInitialized(product.IsValid, nameof(product));
        Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));

        Id = id;
        Product = product;
        Placement = placement;
        _mappedConstruction = mappedConstruction;
    }

    public ProductInstanceId Id { get; }

    public ProductId Product { get; }

    public TransformationMatrix Placement { get; }
}

/// <summary>
/// Carries no parameters. Its result type is OldBuildingsAndLevelsAnalysis, and its Name is read
/// from the localized resources.
/// </summary>
public sealed class AnalyzeOldBuildingsAndLevelsCommand : IRepositoryCommand<OldBuildingsAndLevelsAnalysis>
{
    public string Name => Strings.AnalyzeOldBuildingsAndLevelsCommand;
}

/// <summary>
/// A fallible command whose success output is EmptyOutput. It rejects either list if the list's
/// IsValid is false, but it accepts empty lists.
/// </summary>
public sealed class ConvertOldBuildingsAndLevelsCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public ConvertOldBuildingsAndLevelsCommand(
        ConstantList<NewConstruction> newTopConstructions,
        ConstantList<SupplementedExistingConstruction> supplementedExistingConstructions)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(newTopConstructions.IsValid, nameof(newTopConstructions));
        Guard.ThrowIf.Argument.IsStructNotInitialized(
            supplementedExistingConstructions.IsValid,
            nameof(supplementedExistingConstructions));

        NewTopConstructions = newTopConstructions;
        SupplementedExistingConstructions = supplementedExistingConstructions;
    }

    public string Name => Strings.ConvertOldBuildingsAndLevelsCommand;

    public ConstantList<NewConstruction> NewTopConstructions { get; }

    public ConstantList<SupplementedExistingConstruction> SupplementedExistingConstructions { get; }
}

/// <summary>
/// Names a construction by its product id together with its placement relative to its parent. Both
/// values are required, and the constructor throws on an invalid id or a null matrix.
/// </summary>
public sealed class ExistingChildConstruction
{
    public ExistingChildConstruction(
        ProductId constructionProduct,
        TransformationMatrix placementInParent)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(constructionProduct.IsValid, nameof(constructionProduct));
        Guard.ThrowIf.Argument.IsNull(placementInParent, nameof(placementInParent));

        ConstructionProduct = constructionProduct;
        PlacementInParent = placementInParent;
    }

    public ProductId ConstructionProduct { get; }

    public TransformationMatrix PlacementInParent { get; }
}
