/*
 * Records how old buildings and levels were converted into constructions, and answers which
 * construction replaces a given old instance inside a product. A nested Builder gathers
 * replacements, created or supplemented constructions, typical levels and insertions of existing
 * levels while the conversion runs. Build then turns them into constant collections and derives
 * the set of old instances named as value sources. Lookups resolve the old instance, then its
 * recorded replacement, then search an index of the product's construction tree. When that index
 * alone cannot decide, they fall back to the owner's tree with the old instance's context
 * prepended, to insertion mappings, or to a value object's binding. The index for each product is
 * built on first use and cached for the lifetime of the object.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

internal sealed partial class ConvertedConstructions
{
  /// <summary>
  /// Lazily filled by GetConstructionTree, keyed by product id; each index is built once and
  /// reused, so it reflects the product as it was on the first query for that id.
  /// </summary>
  private readonly Dictionary<ProductId, ProductConstructionTree> _constructionTreeByProduct = new();
  /// <summary>
  /// Keyed by the old instance id with its context, exactly as passed to Builder.AddReplacement;
  /// the Builder rejects a second replacement for the same id.
  /// </summary>
  private readonly ConstantDictionary<ProductInstanceId, OldInstanceReplacement> _replacementByOldInstanceId;
  private readonly ConstantSet<ProductId> _productsWithRootAddedByConversion;
  private readonly ConstantSet<ProductId> _productsWithReplacedOldInstances;
  /// <summary>
  /// Decides, for an old instance without a replacement, whether the result is
  /// OldInstanceNotReplaced or OldInstanceNotFound.
  /// </summary>
  private readonly OldOrNewConstructionKindCache _productKinds;
  private readonly ConstantSet<ProductInstanceId> _oldInstancesToTakeValuesFrom;


  private ConvertedConstructions(ConstantList<OldInstanceReplacement> oldInstanceReplacements,
    ConstantDictionary<ProductInstanceId, OldInstanceReplacement> replacementByOldInstanceId,
    ConstantList<CreatedOrSupplementedConstruction> createdAndSupplementedConstructions,
    ConstantSet<ProductId> productsWithRootAddedByConversion,
    ConstantSet<ProductId> productsWithReplacedOldInstances,
    ConstantList<TypicalLevel> typicalLevels,
    ConstantList<InsertedLevel> insertionsOfExistingLevels,
    ConstantSet<ProductInstanceId> instancesToTakeValuesFrom,
    OldOrNewConstructionKindCache productKinds)
  {
    OldInstanceReplacements = oldInstanceReplacements;
    _replacementByOldInstanceId = replacementByOldInstanceId;
    CreatedAndSupplementedConstructions = createdAndSupplementedConstructions;
    _productsWithRootAddedByConversion = productsWithRootAddedByConversion;
    _productsWithReplacedOldInstances = productsWithReplacedOldInstances;
    TypicalLevels = typicalLevels;
    InsertionsOfExistingLevels = insertionsOfExistingLevels;
    _oldInstancesToTakeValuesFrom = instancesToTakeValuesFrom;
    _productKinds = productKinds;
  }


  internal ConstantList<OldInstanceReplacement> OldInstanceReplacements { get; }

  internal ConstantList<CreatedOrSupplementedConstruction> CreatedAndSupplementedConstructions { get; }

  internal ConstantList<TypicalLevel> TypicalLevels { get; }

  internal ConstantList<InsertedLevel> InsertionsOfExistingLevels { get; }

  /// <summary>
  /// Used when nothing was converted; every lookup then fails with OldInstanceNotFound or
  /// OldInstanceNotReplaced, because no replacement is ever found.
  /// </summary>
  internal static ConvertedConstructions Empty(OldOrNewConstructionKindCache productKinds)
  {
    Guard.ThrowIf.Argument.IsNull(productKinds, nameof(productKinds));
    return new ConvertedConstructions(ConstantList<OldInstanceReplacement>.Empty,
      ConstantDictionary<ProductInstanceId, OldInstanceReplacement>.Empty,
      ConstantList<CreatedOrSupplementedConstruction>.Empty,
      ConstantSet<ProductId>.Empty, ConstantSet<ProductId>.Empty, ConstantList<TypicalLevel>.Empty,
      ConstantList<InsertedLevel>.Empty, ConstantSet<ProductInstanceId>.Empty, productKinds);
  }

  /// <summary>
  /// constructionId stays Empty unless the result is Found; a RepeatedInConstructionTree result
  /// also leaves it Empty, since Find clears it.
  /// </summary>
  internal ConstructionSearchResult FindReplacingConstruction(IReadOnlyProduct product, InstanceId oldInstanceFamilyId,
    out ProductInstanceId constructionId)
  {
    Guard.ThrowIf.Argument.IsNull(product, nameof(product));
    constructionId = ProductInstanceId.Empty;
    // The family id must carry a context; its bottom instance has to exist nested in the product.
    if (!TryGetOldInstance(product, oldInstanceFamilyId, out var oldInstanceId, out var oldInstance))
      return ConstructionSearchResult.OldInstanceNotFound;

    // An old instance that exists but has no replacement yields OldInstanceNotReplaced only for
    // old building or level products, otherwise OldInstanceNotFound.
    if (!TryGetReplacementOf(oldInstanceId, out var replacement))
      return GetResultOfNotReplaced(oldInstance);
    return FindInConstructionTree(product, oldInstanceId, replacement, out constructionId);
  }

  /// <summary>
  /// Extends FindReplacingConstruction with two fallbacks, and on success returns the nested
  /// instance rather than its id.
  /// </summary>
  internal bool TryFindReplacingConstructionOfValue(IReadOnlyProduct product, InstanceId oldInstanceFamilyId,
    IProductInstance? valueObject,
    [MaybeNullWhen(false)] out IReadOnlyProductInstance construction, out ConstructionSearchResult searchResult)
  {
    Guard.ThrowIf.Argument.IsNull(product, nameof(product));
    construction = null;
    if (!TryGetOldInstance(product, oldInstanceFamilyId, out var oldInstanceId, out var oldInstance))
    {
      searchResult = ConstructionSearchResult.OldInstanceNotFound;
      return false;
    }

    if (!TryGetReplacementOf(oldInstanceId, out var replacement))
    {
      searchResult = GetResultOfNotReplaced(oldInstance);
      return false;
    }

    // The construction inside the extended product tree
    searchResult = FindInConstructionTree(product, oldInstanceId, replacement, out var constructionInProduct);
    // Tries three sources in turn: the product's own tree index, the owner's tree prefixed with
    // the old instance context, and, only when the tree search reported a repeated construction
    // and a value object is given, the construction the value object is bound to. On failure
    // searchResult keeps the value from the tree search.
    if (searchResult != ConstructionSearchResult.Found &&
        !TryFindInsideInsertionInProduct(product, oldInstanceId, replacement, out constructionInProduct) &&
        (searchResult != ConstructionSearchResult.RepeatedInConstructionTree ||
         valueObject == null || !TryFindBoundCopy(product, valueObject, replacement, out constructionInProduct)))
      return false;

    // Every fallback has already confirmed the id exists in the construction tree or the product,
    // so a failed nested lookup here is treated as a broken invariant.
    Guard.ThrowIf.Invariant.Failed(product.TryGetNestedInstance(constructionInProduct, out var constructionNested),
      "The replacing construction is nested in the product");
    construction = constructionNested;
    // Overwritten with Found because a fallback may have succeeded after the tree search reported
    // NotInConstructionTree or RepeatedInConstructionTree.
    searchResult = ConstructionSearchResult.Found;
    return true;
  }

  /// <summary>
  /// Answers only whether a replacement is recorded; it does not check that the replacing
  /// construction can be located.
  /// </summary>
  internal bool IsReferencedOldInstanceReplaced(IReadOnlyProduct product, InstanceId oldInstanceFamilyId)
  {
    Guard.ThrowIf.Argument.IsNull(product, nameof(product));
    return TryGetOldInstance(product, oldInstanceFamilyId, out var oldInstanceId, out _) &&
           TryGetReplacementOf(oldInstanceId, out _);
  }

  /// <summary>
  /// Unlike the family-id lookups, this takes the old instance id directly and searches the owner's
  /// tree, not the tree of the given product.
  /// </summary>
  internal bool TryFindConstructionInPlaceOf(IReadOnlyProduct product, ProductInstanceId oldInstanceId,
    out ProductInstanceId constructionId)
  {
    Guard.ThrowIf.Argument.IsNull(product, nameof(product));
    constructionId = ProductInstanceId.Empty;
    if (!TryGetReplacementOfInstance(product, oldInstanceId, out var replacement))
      return false;

    // Repeated or missing constructions in the owner's tree give no answer here; there is no
    // fallback.
    if (GetConstructionTree(replacement.Owner.AsReadOnly()).FindConstruction(replacement.ConstructionProduct,
          replacement.ConstructionInsertionIntoParent, out var constructionInOwner) != ConstructionSearchResult.Found)
      return false;
    // An id found in the owner's tree is relative to the owner; prepending the old instance's
    // context makes it a path from the given product through the same insertion.
    var constructionInProduct = oldInstanceId.IsContextEmpty ? constructionInOwner : constructionInOwner.AppendToTop(oldInstanceId.ContextId);
    // The translated path is only returned if it really resolves inside the product.
    if (!product.TryGetNestedInstance(constructionInProduct, out _))
      return false;
    constructionId = constructionInProduct;
    return true;
  }

  internal bool IsReplacedInstanceOf(IReadOnlyProduct product, ProductInstanceId instanceId)
  {
    Guard.ThrowIf.Argument.IsNull(product, nameof(product));
    return TryGetReplacementOfInstance(product, instanceId, out _);
  }

  /// <summary>
  /// Succeeds only for a non-empty id that has a recorded replacement and is itself nested in the
  /// product.
  /// </summary>
  private bool TryGetReplacementOfInstance(IReadOnlyProduct product, ProductInstanceId instanceId,
    out OldInstanceReplacement replacement)
  {
    replacement = default;
    if (instanceId.IsEmpty())
      return false;
    if (!TryGetReplacementOf(instanceId, out replacement))
      return false;
    return product.TryGetNestedInstance(instanceId, out _);
  }

  /// <summary>
  /// Turns a family id into the id of its bottom instance; a family id with an empty context is
  /// rejected without touching the product.
  /// </summary>
  private static bool TryGetOldInstance(IReadOnlyProduct product, InstanceId oldInstanceFamilyId,
    out ProductInstanceId oldInstanceId, [MaybeNullWhen(false)] out IReadOnlyProductInstance oldInstance)
  {
    if (oldInstanceFamilyId.ContextId.IsEmpty())
    {
      oldInstanceId = ProductInstanceId.Empty;
      oldInstance = null;
      return false;
    }

    var bottom = oldInstanceFamilyId.GetBottomInstanceId();
    oldInstanceId = new ProductInstanceId(ref bottom);
    return product.TryGetNestedInstance(oldInstanceId, out oldInstance);
  }

  private ConstructionSearchResult GetResultOfNotReplaced(IReadOnlyProductInstance oldInstance)
  {
    if (!_productKinds.IsOldBuildingOrLevel(oldInstance.Product))
      return ConstructionSearchResult.OldInstanceNotFound;

    return ConstructionSearchResult.OldInstanceNotReplaced;
  }

  /// <summary>
  /// Searches the product's own tree index. When the construction product or insertion occurs more
  /// than once, a context on the old instance may still single it out through insertion mappings.
  /// </summary>
  private ConstructionSearchResult FindInConstructionTree(IReadOnlyProduct product, ProductInstanceId oldInstanceId,
    OldInstanceReplacement replacement, out ProductInstanceId constructionId)
  {
    var result = GetConstructionTree(product).FindConstruction(replacement.ConstructionProduct,
      replacement.ConstructionInsertionIntoParent, out constructionId);
    // Only the repeated case retries; NotInConstructionTree is returned unchanged so the caller
    // can try its own fallbacks.
    if (result == ConstructionSearchResult.RepeatedInConstructionTree &&
        !oldInstanceId.IsContextEmpty &&
        TryFindThroughInsertionMappings(product, oldInstanceId.ContextId, replacement, out var constructionThroughMappings))
    {
      constructionId = constructionThroughMappings;
      return ConstructionSearchResult.Found;
    }

    return result;
  }

  /// <summary>
  /// Applies the owner-tree lookup plus context prefix, and keeps the result only if that path
  /// exists in the product; an old instance without context cannot be mapped this way.
  /// </summary>
  private bool TryFindInsideInsertionInProduct(IReadOnlyProduct product, ProductInstanceId oldInstanceId,
    OldInstanceReplacement replacement, out ProductInstanceId constructionId)
  {
    if (oldInstanceId.IsContextEmpty || !TryFindInsideInsertion(replacement, oldInstanceId.ContextId, out var inProduct) ||
        !product.TryGetNestedInstance(inProduct, out _))
    {
      constructionId = ProductInstanceId.Empty;
      return false;
    }

    constructionId = inProduct;
    return true;
  }

  /// <summary>
  /// Accepts the value object's bound construction only if it is built from the same construction
  /// product that the replacement names, so a binding to an unrelated construction is ignored.
  /// </summary>
  private static bool TryFindBoundCopy(IReadOnlyProduct product, IProductInstance valueObject,
    OldInstanceReplacement replacement, out ProductInstanceId constructionInTree)
  {
    return TryGetBoundConstruction(product, valueObject, out constructionInTree) &&
           ConstructionNavigation.TryGetConstructionInTree(product, constructionInTree, out var construction) &&
           construction.Product.Id == replacement.ConstructionProduct;
  }

  /// <summary>
  /// Looks for the binding in three places, in order: an owner bound in the construction tree, a
  /// binding inherited by the value object, and a construction read from the value object's own
  /// binding. The first one found is translated from product space into construction-tree space.
  /// </summary>
  private static bool TryGetBoundConstruction(IReadOnlyProduct product, IProductInstance valueObject,
    out ProductInstanceId constructionInTree)
  {
    var valueObjectReadOnly = valueObject.AsReadOnly();
    ProductInstanceId constructionInProduct = default;
    IReadOnlyProductInstance rootConstruction = default;
    if (!ConstructionTreeObjects.TryFindBoundOwner(product, valueObject.Id, ref rootConstruction,
          ref constructionInProduct) &&
        !ConstructionBindings.TryGetInheritedBinding(valueObjectReadOnly, ref constructionInProduct) &&
        !ConstructionTreeObjects.TryGetConstructionFromBinding(valueObjectReadOnly, ref constructionInProduct))
    {
      constructionInTree = ProductInstanceId.Empty;
      return false;
    }

    // Reset before translation so the translation receives a default value, whichever source
    // produced constructionInProduct.
    constructionInTree = default;
    return ConstructionMappings.TryTranslateToConstructionTree(product, constructionInProduct, ref constructionInTree);
  }

  /// <summary>
  /// Maps the owner-relative construction, prefixed with the old instance context, into the
  /// product's construction tree. It then checks that the tree node there is built from the
  /// expected construction product.
  /// </summary>
  private bool TryFindThroughInsertionMappings(IReadOnlyProduct product, InstanceContextId oldInstanceContext,
    OldInstanceReplacement replacement, out ProductInstanceId constructionId)
  {
    constructionId = ProductInstanceId.Empty;
    ProductInstanceId constructionInThisProduct = default, constructionInTree = default;
    if (!TryFindInsideInsertion(replacement, oldInstanceContext, out constructionInThisProduct) ||
        !ConstructionMappings.TryTranslateToConstructionTree(product, constructionInThisProduct,
          ref constructionInTree) ||
        !ConstructionNavigation.TryGetConstructionInTree(product, constructionInTree, out var construction) ||
        construction.Product.Id != replacement.ConstructionProduct)
      return false;

    constructionId = constructionInTree;
    return true;
  }

  /// <summary>
  /// Finds the replacing construction in the owner's tree and prefixes it with the old instance
  /// context. For example, a construction at id C in the owner and a context X give the path X then
  /// C from the product's point of view. Fails if the owner's tree has no unique match.
  /// </summary>
  private bool TryFindInsideInsertion(OldInstanceReplacement replacement, InstanceContextId oldInstanceContext,
    out ProductInstanceId constructionInProduct)
  {
    if (GetConstructionTree(replacement.Owner.AsReadOnly()).FindConstruction(replacement.ConstructionProduct,
          replacement.ConstructionInsertionIntoParent, out var constructionInParent) !=
        ConstructionSearchResult.Found)
    {
      constructionInProduct = ProductInstanceId.Empty;
      return false;
    }

    constructionInProduct = constructionInParent.AppendToTop(oldInstanceContext);
    return true;
  }

  /// <summary>
  /// Caches by product id; the same product id always gets the same index, even if a different
  /// product object with that id is passed later.
  /// </summary>
  private ProductConstructionTree GetConstructionTree(IReadOnlyProduct product)
  {
    if (!_constructionTreeByProduct.TryGetValue(product.Id, out var value))
    {
      value = new ProductConstructionTree(product);
      _constructionTreeByProduct.Add(product.Id, value);
    }

    return value;
  }

  /// <summary>
  /// Mutable collector used during conversion; Build must be given the kind cache and produces the
  /// immutable result.
  /// </summary>
  internal sealed class Builder
  {
    // These dictionaries only structure the data while building and are removed from the immutable conversion model.


    private readonly Dictionary<NewTypicalLevel, CreatedTypicalLevel> _createdTypicalLevelByCommandLevel = new();
    /// <summary>
    /// Keeps creation order, so Build lists typical levels in the order AddTypicalLevel was called.
    /// </summary>
    private readonly List<CreatedTypicalLevel> _createdTypicalLevels = new();
    private ConstantList<OldInstanceReplacement>.Builder _oldInstanceReplacements = ConstantList.CreateBuilder<OldInstanceReplacement>(0);
    private ConstantDictionary<ProductInstanceId, OldInstanceReplacement>.Builder _replacementByOldInstanceId =
      ConstantDictionary.CreateBuilder<ProductInstanceId, OldInstanceReplacement>(0);

    private ConstantList<CreatedOrSupplementedConstruction>.Builder _createdAndSupplementedConstructions =
      ConstantList.CreateBuilder<CreatedOrSupplementedConstruction>(0);

    private ConstantSet<ProductId>.Builder _productsWithRootAddedByConversion = ConstantSet.CreateBuilder<ProductId>(0);
    private ConstantSet<ProductId>.Builder _productsWithReplacedOldInstances = ConstantSet.CreateBuilder<ProductId>(0);
    private ConstantList<InsertedLevel>.Builder _insertionsOfExistingLevels = ConstantList.CreateBuilder<InsertedLevel>(0);

    /// <summary>
    /// The replacement's owner must be set, and an old instance id may be added only once; a second
    /// call with the same id fails the invariant before anything is stored.
    /// </summary>
    internal void AddReplacement(ProductInstanceId oldInstanceId, OldInstanceReplacement replacement)
    {
      Guard.ThrowIf.Argument.IsNull(replacement.Owner, "replacement");
      Guard.ThrowIf.Invariant.Failed(!_replacementByOldInstanceId.ContainsKey(oldInstanceId),
        "Each old building or level is replaced by a single construction");
      _oldInstanceReplacements.Add(replacement);
      _replacementByOldInstanceId.Add(oldInstanceId, replacement);
      // Records the owner product, so a product appears once however many of its old instances are
      // replaced.
      _productsWithReplacedOldInstances.Add(replacement.Owner.Id);
    }

    internal void AddCreatedOrSupplemented(CreatedOrSupplementedConstruction construction)
    {
      Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));
      _createdAndSupplementedConstructions.Add(construction);
    }

    internal void AddRootAddedByConversion(ProductId product)
    {
      Guard.ThrowIf.Argument.IsStructNotInitialized(product.IsValid, nameof(product));
      _productsWithRootAddedByConversion.Add(product);
    }

    internal void AddInsertionOfExistingLevel(InsertedLevel insertion)
    {
      Guard.ThrowIf.Argument.IsNull(insertion.Insertion, nameof(insertion));
      _insertionsOfExistingLevels.Add(insertion);
    }

    /// <summary>
    /// Returns the product registered by AddTypicalLevel for this command level; false if none was
    /// registered yet.
    /// </summary>
    internal bool TryGetTypicalLevelProduct(NewTypicalLevel commandLevel, [MaybeNullWhen(false)] out IProduct product)
    {
      Guard.ThrowIf.Argument.IsNull(commandLevel, nameof(commandLevel));
      if (!_createdTypicalLevelByCommandLevel.TryGetValue(commandLevel, out var level))
      {
        product = null;
        return false;
      }

      product = level.Product;
      return true;
    }

    internal void AddTypicalLevel(NewTypicalLevel commandLevel, IProduct product)
    {
      Guard.ThrowIf.Argument.IsNull(commandLevel, nameof(commandLevel));
      Guard.ThrowIf.Argument.IsNull(product, nameof(product));
      var level = new CreatedTypicalLevel(product);
      // Dictionary.Add throws for a command level that is already registered, so each command
      // level yields at most one typical level product.
      _createdTypicalLevelByCommandLevel.Add(commandLevel, level);
      _createdTypicalLevels.Add(level);
    }

    /// <summary>
    /// AddTypicalLevel must have been called for the same command level first; otherwise the
    /// indexer throws KeyNotFoundException.
    /// </summary>
    internal void AddTypicalLevelInsertion(NewTypicalLevel commandLevel, InsertedLevel insertion)
    {
      Guard.ThrowIf.Argument.IsNull(commandLevel, nameof(commandLevel));
      Guard.ThrowIf.Argument.IsNull(insertion.Insertion, nameof(insertion));
      _createdTypicalLevelByCommandLevel[commandLevel].AddInsertion(insertion);
    }

    /// <summary>
    /// Completes every typical level, hands each builder's contents over with MoveToConstant, and
    /// derives the value-source set from the finished lists before constructing the result.
    /// </summary>
    internal ConvertedConstructions Build(OldOrNewConstructionKindCache productKinds)
    {
      Guard.ThrowIf.Argument.IsNull(productKinds, nameof(productKinds));
      var typicalLevelsBuilder = ConstantList.CreateBuilder<TypicalLevel>(_createdTypicalLevels.Count);
      foreach (var level in _createdTypicalLevels)
        typicalLevelsBuilder.Add(level.Complete());

      var createdAndSupplementedConstructions = _createdAndSupplementedConstructions.MoveToConstant();
      var typicalLevels = typicalLevelsBuilder.MoveToConstant();
      var bigInsertions = _insertionsOfExistingLevels.MoveToConstant();

      var instancesToTakeValuesFrom =
        CollectInstancesToTakeValuesFrom(createdAndSupplementedConstructions, typicalLevels, bigInsertions);
      return new ConvertedConstructions(_oldInstanceReplacements.MoveToConstant(),
        _replacementByOldInstanceId.MoveToConstant(),
        createdAndSupplementedConstructions,
        _productsWithRootAddedByConversion.MoveToConstant(),
        _productsWithReplacedOldInstances.MoveToConstant(), typicalLevels, bigInsertions, instancesToTakeValuesFrom,
        productKinds);
    }

    /// <summary>
    /// Unions three sources of old instances to take values from: created or supplemented
    /// constructions with a value, and the command insertions of typical levels and of existing
    /// levels that report one. The set removes duplicates when several entries name the same old
    /// instance.
    /// </summary>
    private static ConstantSet<ProductInstanceId> CollectInstancesToTakeValuesFrom(
      ConstantList<CreatedOrSupplementedConstruction> createdAndSupplementedConstructions,
      ConstantList<TypicalLevel> typicalLevels, ConstantList<InsertedLevel> insertionsOfExistingLevels)
    {
      var builder = ConstantSet.CreateBuilder<ProductInstanceId>(0);
      foreach (var construction in createdAndSupplementedConstructions)
      {
        if (!construction.OldInstanceToTakeValuesFrom.HasValue)
          continue;
        builder.Add(construction.OldInstanceToTakeValuesFrom.Value);
      }

      // Reused for every insertion; a value is added only when the try call returns true, so a
      // leftover value from an earlier insertion is not added again.
      ProductInstanceId oldInstanceId = default;
      foreach (var level in typicalLevels)
      {
        foreach (var insertion in level.Insertions)
          if (insertion.CommandInsertion.TryGetOldInstanceToTakeValuesFrom(ref oldInstanceId))
            builder.Add(oldInstanceId);
      }

      ProductInstanceId existingLevelOldInstanceId = default;
      foreach (var insertion in insertionsOfExistingLevels)
      {
        if (insertion.CommandInsertion.TryGetOldInstanceToTakeValuesFrom(ref existingLevelOldInstanceId))
          builder.Add(existingLevelOldInstanceId);
      }

      return builder.MoveToConstant();
    }

    /// <summary>
    /// Pairs a created typical level product with the insertions collected for it until Build calls
    /// Complete.
    /// </summary>
    private sealed class CreatedTypicalLevel
    {
      private ConstantList<InsertedLevel>.Builder _insertions = ConstantList.CreateBuilder<InsertedLevel>(0);

      internal CreatedTypicalLevel(IProduct product)
      {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Product = product;
      }


      internal IProduct Product { get; }

      internal void AddInsertion(InsertedLevel insertion) => _insertions.Add(insertion);

      /// <summary>
      /// Moves the collected insertions into the immutable TypicalLevel.
      /// </summary>
      internal TypicalLevel Complete() => new(Product, _insertions.MoveToConstant());
    }
  }

  /// <summary>
  /// A construction produced by the conversion, with the old instances it replaces and optionally
  /// one old instance to take values from.
  /// </summary>
  internal sealed record CreatedConstruction(
    IProduct Product,
    IProduct ParentNamedInSummary,
    ConstantList<ProductInstanceId> ReplacedOldInstances,
    Optional<ProductInstanceId> OldInstanceToTakeValuesFrom)
    : CreatedOrSupplementedConstruction(OldInstanceToTakeValuesFrom);

  /// <summary>
  /// Common base so that created and supplemented constructions share one list and one value-source
  /// property.
  /// </summary>
  internal abstract record CreatedOrSupplementedConstruction(Optional<ProductInstanceId> OldInstanceToTakeValuesFrom);

  /// <summary>
  /// Links the command's level insertion to the instance inserted in the product and to the
  /// construction that now holds it.
  /// </summary>
  internal readonly record struct InsertedLevel(LevelInsertion CommandInsertion,
    IProductInstance Insertion, IProduct ParentConstruction);

  /// <summary>
  /// When ConstructionInsertionIntoParent has a value, lookups search by that insertion; otherwise
  /// they search by ConstructionProduct.
  /// </summary>
  internal readonly record struct OldInstanceReplacement(IProduct Owner, IProductInstance OldInstance,
    ProductId ConstructionProduct, Optional<ProductInstanceId> ConstructionInsertionIntoParent);


  /// <summary>
  /// Index of one product's construction tree, searchable by construction product and by insertion.
  /// The first construction seen for each key is stored, and any key seen again goes into a
  /// repeated set, so lookups can tell a unique match from an ambiguous one.
  /// </summary>
  private sealed class ProductConstructionTree
  {
    private readonly ConstantDictionary<ProductId, ProductInstanceId> _constructionByProduct;
    private readonly ConstantSet<ProductId> _repeatedProducts;
    private readonly ConstantDictionary<ProductInstanceId, ProductInstanceId> _constructionByInsertion;
    private readonly ConstantSet<ProductInstanceId> _repeatedInsertions;


    internal ProductConstructionTree(IReadOnlyProduct product)
    {
      Guard.ThrowIf.Argument.IsNull(product, nameof(product));
      var constructionByProductBuilder = ConstantDictionary.CreateBuilder<ProductId, ProductInstanceId>(0);
      var repeatedProductsBuilder = ConstantSet.CreateBuilder<ProductId>(0);
      var constructionByInsertionBuilder = ConstantDictionary.CreateBuilder<ProductInstanceId, ProductInstanceId>(0);
      var repeatedInsertionsBuilder = ConstantSet.CreateBuilder<ProductInstanceId>(0);
      // A product without a root construction gets empty indexes, so every search returns
      // NotInConstructionTree.
      if (ConstructionNavigation.TryGetRootConstruction(product, out var root))
      {
        foreach (var construction in ConstructionNavigation.SelectConstructionsInTree(root))
        {
          // Only the first construction of a product is kept; later ones just mark the product as
          // repeated. For example, two constructions of product P map P to the first and put P in
          // the repeated set.
          if (constructionByProductBuilder.ContainsKey(construction.ConstructionProduct))
            repeatedProductsBuilder.Add(construction.ConstructionProduct);
          else
          {
            constructionByProductBuilder.Add(construction.ConstructionProduct, construction.ConstructionId);
          }

          // The insertion key is built from the data object id of the construction id alone, so
          // the same insertion reached along different paths counts as repeated.
          var insertion = new ProductInstanceId(construction.ConstructionId.DataObjectId);
          if (constructionByInsertionBuilder.ContainsKey(insertion))
            repeatedInsertionsBuilder.Add(insertion);
          else
            constructionByInsertionBuilder.Add(insertion, construction.ConstructionId);
        }
      }

      _constructionByProduct = constructionByProductBuilder.MoveToConstant();
      _repeatedProducts = repeatedProductsBuilder.MoveToConstant();
      _constructionByInsertion = constructionByInsertionBuilder.MoveToConstant();
      _repeatedInsertions = repeatedInsertionsBuilder.MoveToConstant();
    }


    internal ConstructionSearchResult FindConstruction(ProductId constructionProduct,
      Optional<ProductInstanceId> constructionInsertion, out ProductInstanceId constructionId)
    {
      // Find by insertion when we have it, because it takes precedence
      return !constructionInsertion.HasValue
        ? Find(_constructionByProduct, _repeatedProducts, constructionProduct, out constructionId)
        : Find(_constructionByInsertion, _repeatedInsertions, constructionInsertion.Value, out constructionId);
    }

    /// <summary>
    /// Missing key gives NotInConstructionTree. A repeated key gives RepeatedInConstructionTree
    /// with an Empty id, even though the dictionary holds the first match. Otherwise the stored id
    /// is returned with Found.
    /// </summary>
    private static ConstructionSearchResult Find<TKey>(ConstantDictionary<TKey, ProductInstanceId> constructionByKey,
      ConstantSet<TKey> repeatedKeys, TKey key, out ProductInstanceId constructionId)
    {
      if (!constructionByKey.TryGetValue(key, out constructionId))
        return ConstructionSearchResult.NotInConstructionTree;
      if (repeatedKeys.Contains(key))
      {
        constructionId = ProductInstanceId.Empty;
        return ConstructionSearchResult.RepeatedInConstructionTree;
      }

      return ConstructionSearchResult.Found;
    }
  }

  /// <summary>
  /// A construction that already existed and was extended by the conversion, recorded with its
  /// parent, its insertion there, and the old instances it replaces.
  /// </summary>
  internal sealed record SupplementedConstruction(
    IProduct Product,
    IProduct ParentConstruction,
    IProductInstance InsertionIntoParent,
    ConstantList<ProductInstanceId> ReplacedOldInstances,
    Optional<ProductInstanceId> OldInstanceToTakeValuesFrom)
    : CreatedOrSupplementedConstruction(OldInstanceToTakeValuesFrom);

  /// <summary>
  /// A typical level product together with every place where it was inserted.
  /// </summary>
  internal sealed record TypicalLevel(IProduct Product, ConstantList<InsertedLevel> Insertions);
}
