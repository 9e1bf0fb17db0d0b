/*
 * Converts an analysed command about old buildings and levels into construction products and
 * records everything it does in one shared ConvertedConstructions builder. TryCreate first builds
 * each new top construction: it creates the product with a 3D view, inserts its existing children
 * and its root-construction insertions, then builds its nested new children depth-first with an
 * explicit stack. After that it adds to each existing construction named in the command in the
 * same way. Each step also records the old instances it replaces. The first failing step ends the
 * run with false and an error string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.Editor.Basic.Reactors.Views;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

internal sealed partial class ConvertedConstructionsCreator
{
    #region constructor

    /// <summary>
    /// Write access that the product factory uses to create every new construction and typical
    /// level product.
    /// </summary>
    private readonly RepositoryWriteAccess _writeAccess;
    private readonly IConcurrentDwgViewCreator _viewCreator;
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;
    /// <summary>
    /// Passed on only to the builder when the final result is built.
    /// </summary>
    private readonly OldOrNewConstructionKindCache _productKinds;
    /// <summary>
    /// Lets replacements skip the insertion id when the new construction is already the root
    /// construction of the old owner.
    /// </summary>
    private readonly RootConstructionProductCache _rootConstructionProducts;
    /// <summary>
    /// Collects created and supplemented constructions, level insertions, typical level products
    /// and old instance replacements across all steps until Build is called.
    /// </summary>
    private readonly ConvertedConstructions.Builder _constructions = new();

    private ConvertedConstructionsCreator(RepositoryWriteAccess writeAccess, IConcurrentDwgViewCreator viewCreator, IConcurrentBackwardReferenceProvider backwardReferenceProvider,
        OldOrNewConstructionKindCache productKinds, RootConstructionProductCache rootConstructionProducts)
    {
        _writeAccess = writeAccess;
        _viewCreator = viewCreator;
        _backwardReferenceProvider = backwardReferenceProvider;
        _productKinds = productKinds;
        _rootConstructionProducts = rootConstructionProducts;
    }

    #endregion

    #region creation

    /// <summary>
    /// Top-level constructions are fully handled before any existing construction is supplemented.
    /// Each top construction gets all of its new descendants before the next one starts. On false,
    /// constructions is null and errorDescription names the problem.
    /// </summary>
    internal static bool TryCreate(RepositoryWriteAccess writeAccess, IConcurrentDwgViewCreator viewCreator, IConcurrentBackwardReferenceProvider backwardReferenceProvider,
        OldOrNewConstructionKindCache productKinds, RootConstructionProductCache rootConstructionProducts, ConvertOldBuildingsAndLevelsCommand command,
        [MaybeNullWhen(false)] out ConvertedConstructions constructions, [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(viewCreator);
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider);
        Guard.ThrowIf.Argument.IsNull(productKinds);
        Guard.ThrowIf.Argument.IsNull(rootConstructionProducts);
        Guard.ThrowIf.Argument.IsNull(command);
        // Set before the loops so that every early return leaves the out value null.
        constructions = null;
        var creator = new ConvertedConstructionsCreator(writeAccess, viewCreator, backwardReferenceProvider, productKinds, rootConstructionProducts);
        foreach (var newConstruction in command.NewTopConstructions)
        {
            // Top constructions pass no parent, so their summary entry names no parent
            // construction.
            if (!creator.TryCreateConstructionWithoutNewChildren(newConstruction, parentNamedInSummary: null, out var construction, out errorDescription))
                return false;
            if (!creator.TryInsertNewChildren(construction, newConstruction.Children, out errorDescription))
                return false;
        }

        foreach (var suppliedConstruction in command.SupplementedExistingConstructions)
        {
            if (!creator.TrySupplementExistingConstruction(suppliedConstruction, out errorDescription))
                return false;
        }

        // The builder is turned into the result only after every command entry has succeeded.
        constructions = creator._constructions.Build(productKinds);
        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Creates the product and does the work that does not depend on new children. The caller
    /// inserts the new children afterwards, either through TryInsertNewChildren or through the
    /// stack in TryInsertChild. Replacements are registered without an insertion id because the
    /// construction is not yet placed in a parent here.
    /// </summary>
    private bool TryCreateConstructionWithoutNewChildren(NewConstruction newConstruction, IProduct? parentNamedInSummary, out IProduct construction,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        construction = CreateConstructionWithView(newConstruction.Kind, newConstruction.Name, newConstruction.Number);
        // The existing child insertions are collected so that the root-construction step can find
        // the insertion that belongs to a given child product.
        if (!TryInsertExistingChildren(construction, newConstruction.ExistingChildren, out var existingChildInsertions, out errorDescription))
            return false;
        if (!TryInsertAsRootConstructionOfProducts(construction, newConstruction.InsertionsAsRootConstruction, existingChildInsertions, out errorDescription))
            return false;
        if (!TryRegisterReplacedOldInstances(newConstruction.ReplacedOldInstances, construction.Id, Optional<ProductInstanceId>.None, out errorDescription))
            return false;
        // A new construction takes the old instance the command names explicitly, or none. A
        // supplemented construction picks one by name instead.
        var oldInstanceToTakeValuesFrom = newConstruction.TryGetOldInstanceToTakeValuesFrom(out var id) ? (Optional<ProductInstanceId>)id : Optional<ProductInstanceId>.None;
        _constructions.AddCreatedOrSupplemented(new ConvertedConstructions.CreatedConstruction(construction, parentNamedInSummary,
            newConstruction.ReplacedOldInstances, oldInstanceToTakeValuesFrom));
        return true;
    }

    /// <summary>
    /// Every construction made here gets one 3D view whose name comes from the localized resources.
    /// Typical level products are created here as well.
    /// </summary>
    private IProduct CreateConstructionWithView(ConstructionKind kind, string name, string number)
    {
        var construction = ConstructionProductFactory.Create(_writeAccess, kind, name, number);
        _viewCreator.CreateView(construction, new ProductDwgViewCreationData(Resources.Strings.View3D));
        return construction;
    }

    /// <summary>
    /// Inserts each existing child into the new parent at its stored placement. It returns the
    /// insertions in the same order as the command lists the children. An empty list succeeds at
    /// once with the shared empty list and builds nothing.
    /// </summary>
    private bool TryInsertExistingChildren(IProduct parentConstruction, ConstantList<ExistingChildConstruction> existingChildren,
        out ConstantList<IProductInstance> insertions, [MaybeNullWhen(true)] out string errorDescription)
    {
        insertions = ConstantList<IProductInstance>.Empty;
        if (existingChildren.Count is 0)
        {
            errorDescription = null;
            return true;
        }
        // The builder is sized to the child count because each child gives exactly one insertion
        // on success.
        var insertionsBuilder = ConstantList.CreateBuilder<IProductInstance>(existingChildren.Count);
        foreach (var child in existingChildren)
        {
            if (!TryGetExistingConstruction(child.ConstructionProduct, out var construction, out errorDescription))
                return false;
            if (!TryInsertStructureChild(parentConstruction, construction, child.PlacementInParent, out var insertion, out errorDescription))
                return false;
            insertionsBuilder.Add(insertion);
        }
        insertions = insertionsBuilder.MoveToConstant();
        errorDescription = null;
        return true;
    }

    #endregion

    #region supplementing existing constructions

    /// <summary>
    /// An existing construction is recorded as supplemented before its new children are inserted.
    /// After the children, its root-construction insertions and its replacements follow. If its
    /// place in a parent can no longer be read, the command is treated as stale.
    /// </summary>
    private bool TrySupplementExistingConstruction(SupplementedExistingConstruction supplementedConstruction, [MaybeNullWhen(true)] out string errorDescription)
    {
        if (!TryGetExistingConstruction(supplementedConstruction.ConstructionProduct, out var construction, out errorDescription))
            return false;
        if (!TryReadInsertionIntoParent(supplementedConstruction, construction, out var constructionParent, out var insertionIntoParent))
        {
            errorDescription = Resources.Strings.OldBuildingsAndLevelsChangedAfterAnalysis;
            return false;
        }
        var oldInstanceToTakeValuesFrom = SelectOldInstanceToTakeValuesFrom(supplementedConstruction.ReplacedOldInstances, construction.AsReadOnly(), insertionIntoParent);
        _constructions.AddCreatedOrSupplemented(new ConvertedConstructions.SupplementedConstruction(construction, constructionParent,
            insertionIntoParent, supplementedConstruction.ReplacedOldInstances, oldInstanceToTakeValuesFrom));
        if (!TryInsertNewChildren(construction, supplementedConstruction.Children, out errorDescription))
            return false;
        // A supplemented construction gets no new existing children, so no insertions are offered
        // to the root-construction step.
        if (!TryInsertAsRootConstructionOfProducts(construction, supplementedConstruction.InsertionsAsRootConstruction, ConstantList<IProductInstance>.Empty, out errorDescription))
            return false;
        // Without an insertion into a parent, the replacements refer only to the construction
        // product.
        var parentInsertionId = insertionIntoParent is null ? Optional<ProductInstanceId>.None : insertionIntoParent.Id;
        return TryRegisterReplacedOldInstances(supplementedConstruction.ReplacedOldInstances, construction.Id, parentInsertionId, out errorDescription);
    }

    /// <summary>
    /// Chooses which replaced old instance supplies values, matching by ordinal name and number. An
    /// exact name-and-number match is returned at once. Otherwise the first instance with the same
    /// name is used, and None if no name matches. Old instances that can no longer be found are
    /// skipped. Example: target B1/2 with replaced [X: B1/"", Y: B1/2]. X is kept as the first name
    /// match, then Y returns.
    /// </summary>
    private Optional<ProductInstanceId> SelectOldInstanceToTakeValuesFrom(ConstantList<ProductInstanceId> replacedOldInstances, IReadOnlyProduct construction,
        IProductInstance? insertionIntoParent)
    {
        // The insertion's own family name and number win over the product's when the construction
        // sits inside a parent.
        var name = (insertionIntoParent?.AsReadOnly().GetConstructionFamily().Facade() ?? construction.GetConstructionFamily().Facade())!;
        Optional<ProductInstanceId> equallyNamedOldInstance = Optional<ProductInstanceId>.None;
        foreach (var oldInstanceId in replacedOldInstances)
        {
            if (TryGetOldInstance(oldInstanceId, out _, out var oldInstance))
            {
                var (buildingName, buildingNumber) = ReadNameAndNumber(oldInstance.AsReadOnly());
                if (string.Equals(buildingName, name.Name, StringComparison.Ordinal))
                {
                    if (string.Equals(buildingNumber, name.Number, StringComparison.Ordinal))
                        return oldInstanceId; // The instance with the same name and number to use if this building replaces multiple instances with the same name and number.
                    if (!equallyNamedOldInstance.HasValue)
                        equallyNamedOldInstance = oldInstanceId; //The first instance with the same name to use if this building does not replace an instance with the same name and number.
                }
            }
        }
        return equallyNamedOldInstance;
    }

    /// <summary>
    /// Old levels give their level name and label. Anything else is read as a building, whose
    /// number is always empty, so it can match only a target with an empty number.
    /// </summary>
    private static (string Name, string Number) ReadNameAndNumber(IReadOnlyProductInstance oldInstance)
    {
        if (oldInstance.TryGetPredefinedFacade<ILevel>(out var level))
            return (level.LevelName, level.Label);
        return (oldInstance.GetPredefinedFacadeOrThrow<IBuilding>().BuildingName, string.Empty);
    }

    #endregion

    #region inserting evolution structure

    /// <summary>
    /// Builds the new child tree iteratively, depth-first. Each stack frame keeps a cursor over its
    /// children. A new child construction pushes its own frame, and it is inserted into its parent
    /// only once its whole subtree is finished. Example: T with [level L1, new C with [L2]]. L1
    /// goes into T, C is pushed, L2 goes into C, C is popped and inserted into T, then T is popped.
    /// </summary>
    private bool TryInsertNewChildren(IProduct construction, ConstantList<NewChildInsertion> children, [MaybeNullWhen(true)] out string errorDescription)
    {
        var constructionsWithNewChildren = new Stack<ConstructionWithNewChildren>();
        // The root frame has no placement, because its construction is either a top construction
        // or an existing one that is already placed.
        constructionsWithNewChildren.Push(new ConstructionWithNewChildren(construction, children, null));
        while (constructionsWithNewChildren.Count > 0)
        {
            var currentConstruction = constructionsWithNewChildren.Peek();
            if (currentConstruction.TryMoveToNextChild(out var childInsertion))
            {
                if (!TryInsertChild(currentConstruction.Construction, childInsertion, constructionsWithNewChildren, out errorDescription))
                    return false;
            }
            else
            {
                constructionsWithNewChildren.Pop();
                // Only frames with a placement are inserted into the frame below. The root frame
                // has none, so popping it never peeks at an empty stack.
                if (!(currentConstruction.PlacementInParent is null) &&
                    !TryInsertStructureChild(constructionsWithNewChildren.Peek().Construction, currentConstruction.Construction, currentConstruction.PlacementInParent,
                        out _, out errorDescription))
                {
                    return false;
                }
            }
        }

        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Level insertions are finished at once. A new child construction is created but not yet
    /// placed; pushing its frame defers both its children and its insertion into this parent.
    /// </summary>
    private bool TryInsertChild(IProduct parentConstruction, NewChildInsertion child, Stack<ConstructionWithNewChildren> constructionsWithNewChildren,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        switch (child)
        {
            case TypicalLevelInsertion typicalLevelInsertion:
                return TryInsertTypicalLevel(parentConstruction, typicalLevelInsertion, out errorDescription);

            case ExistingLevelProductInsertion levelProductInsertion:
                return TryInsertExistingLevelProduct(parentConstruction, levelProductInsertion, out errorDescription);

            case NewChildConstruction newChildConstruction:
                // The parent is passed so that the summary entry of the nested construction names
                // it.
                if (!TryCreateConstructionWithoutNewChildren(newChildConstruction.Construction, parentConstruction, out var construction, out errorDescription))
                    return false;
                constructionsWithNewChildren.Push(new ConstructionWithNewChildren(construction, newChildConstruction.Construction.Children,
                    newChildConstruction.PlacementInParent));
                return true;

            default:
                // Reaching this means the command holds a child type that this switch does not
                // handle.
                throw new InvalidOperationException("A new child is a new construction or a level insertion");
        }
    }

    /// <summary>
    /// All insertions of the same typical level share one level product. Each insertion gets its
    /// own name and number, and the replaced old instances point at both the shared product and
    /// this insertion.
    /// </summary>
    private bool TryInsertTypicalLevel(IProduct parentConstruction, TypicalLevelInsertion typicalLevelInsertion, [MaybeNullWhen(true)] out string errorDescription)
    {
        var commandLevel = typicalLevelInsertion.TypicalLevel;
        var levelProduct = GetOrCreateTypicalLevelProduct(commandLevel);
        if (!TryInsertStructureChild(parentConstruction, levelProduct, typicalLevelInsertion.PlacementInParent, out var insertion, out errorDescription))
            return false;
        WriteInsertionNameAndNumber(insertion, typicalLevelInsertion);
        _constructions.AddTypicalLevelInsertion(commandLevel, new ConvertedConstructions.InsertedLevel(typicalLevelInsertion, insertion, parentConstruction));
        return TryRegisterReplacedOldInstances(typicalLevelInsertion.ReplacedOldInstances, levelProduct.Id, insertion.Id, out errorDescription);
    }

    /// <summary>
    /// The first insertion of a typical level creates its product and caches it in the builder.
    /// Later insertions reuse that product, so each typical level gets exactly one product.
    /// </summary>
    private IProduct GetOrCreateTypicalLevelProduct(NewTypicalLevel commandLevel)
    {
        if (_constructions.TryGetTypicalLevelProduct(commandLevel, out var levelProduct))
            return levelProduct;
        levelProduct = CreateConstructionWithView(ConstructionKind.LevelComponent, commandLevel.ProductName, string.Empty);
        _constructions.AddTypicalLevel(commandLevel, levelProduct);
        return levelProduct;
    }

    /// <summary>
    /// An existing level product is used only if it still contains new-level families and covers
    /// the custom options of the old instances it replaces. Otherwise the command is treated as
    /// stale, because the model has changed since the analysis.
    /// </summary>
    private bool TryInsertExistingLevelProduct(IProduct parentConstruction, ExistingLevelProductInsertion levelProductInsertion, [MaybeNullWhen(true)] out string errorDescription)
    {
        if (!TryGetExistingConstruction(levelProductInsertion.Product, out var levelProduct, out errorDescription))
            return false;
        if (!levelProduct.ContainsPredefinedFamilies<INewLevel>())
        {
            errorDescription = Resources.Strings.OldBuildingsAndLevelsChangedAfterAnalysis;
            return false;
        }
        if (!HasCustomOptionsOfReplacedOldInstances(levelProduct.AsReadOnly(), levelProductInsertion.ReplacedOldInstances))
        {
            errorDescription = Resources.Strings.OldBuildingsAndLevelsChangedAfterAnalysis;
            return false;
        }
        if (!TryInsertStructureChild(parentConstruction, levelProduct, levelProductInsertion.PlacementInParent, out var insertion, out errorDescription))
            return false;
        WriteInsertionNameAndNumber(insertion, levelProductInsertion);
        _constructions.AddInsertionOfExistingLevel(new ConvertedConstructions.InsertedLevel(levelProductInsertion, insertion, parentConstruction));
        return TryRegisterReplacedOldInstances(levelProductInsertion.ReplacedOldInstances, levelProduct.Id, insertion.Id, out errorDescription);
    }

    /// <summary>
    /// Each custom option family id read from a replaced old instance must also be present on the
    /// level product. Old instances that are gone are skipped here; the later registration step
    /// rejects them. An empty list gives true.
    /// </summary>
    private bool HasCustomOptionsOfReplacedOldInstances(IReadOnlyProduct levelProduct, ConstantList<ProductInstanceId> replacedOldInstances)
    {
        foreach (var insertionId in replacedOldInstances)
        {
            if (TryGetOldInstance(insertionId, out _, out var insertion))
            {
                var customOptionFamilyIds = UserCustomOptions.ReadFacadeIds(insertion.AsReadOnly().AsFamilyComposition());
                foreach (var familyId in customOptionFamilyIds)
                {
                    if (!levelProduct.FirstOrDefaultFamily(familyId).HasValue)
                        return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// The name is always overwritten. The number is written only if the new or the old number is
    /// not blank. Example: new "" and old "" leaves the number untouched, new "" and old "3" clears
    /// it, and new "2" sets it.
    /// </summary>
    private static void WriteInsertionNameAndNumber(IProductInstance insertion, LevelInsertion levelInsertion)
    {
        var familyInProduct = insertion.GetConstructionFamily();
        // The old number must be read before the facade is edited, because the condition below
        // compares against it.
        var oldInsertionNumber = familyInProduct.Facade().Number;
        var editableInsertionFacade = familyInProduct.EditableFacade();
        editableInsertionFacade.SetProperty(facade => facade.Name, levelInsertion.Name);
        if (!string.IsNullOrWhiteSpace(levelInsertion.Number) || !string.IsNullOrWhiteSpace(oldInsertionNumber))
            editableInsertionFacade.SetProperty(facade => facade.Number, levelInsertion.Number);
    }

    #endregion

    #region other

    /// <summary>
    /// Wraps any insertion failure so that the message names the parent product where the insertion
    /// failed.
    /// </summary>
    private static bool TryInsertStructureChild(IProduct parentConstruction, IProduct childConstruction, TransformationMatrix placement,
        [MaybeNullWhen(false)] out IProductInstance insertion, [MaybeNullWhen(true)] out string errorDescription)
    {
        if (ConstructionInsertions.TryInsertAsStructureChild(parentConstruction, childConstruction, placement, out insertion, out var errorMessage))
        {
            errorDescription = null;
            return true;
        }
        errorDescription = Resources.Strings.NamedError(parentConstruction.GetProductName(), errorMessage);
        return false;
    }

    /// <summary>
    /// Linear search by product id, returning the first insertion whose product matches. It throws
    /// if no insertion matches.
    /// </summary>
    private static IProductInstance GetInsertionOf(ConstantList<IProductInstance> existingChildInsertions, ProductId constructionProduct)
    {
        foreach (var existingChildInsertion in existingChildInsertions)
        {
            if (existingChildInsertion.Product.Id == constructionProduct)
                return existingChildInsertion;
        }
        throw new InvalidOperationException("The replaced root construction is one of the existing children");
    }

    /// <summary>
    /// Records one replacement per old instance, keyed by the old instance id. Any old instance
    /// that no longer exists fails the whole step with the stale-command message, but entries
    /// recorded before it in the same loop stay in the builder.
    /// </summary>
    private bool TryRegisterReplacedOldInstances(ConstantList<ProductInstanceId> replacedOldInstances, ProductId construction, Optional<ProductInstanceId> constructionInsertion,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        foreach (var oldInstanceId in replacedOldInstances)
        {
            if (!TryGetOldInstance(oldInstanceId, out var oldOwner, out var oldInstance))
            {
                errorDescription = Resources.Strings.OldBuildingsAndLevelsChangedAfterAnalysis;
                return false;
            }
            // When the new construction is already the root construction of the old owner product,
            // the replacement drops the insertion id and refers only to the construction product.
            var constructionInsertionOrNone = constructionInsertion.HasValue && IsRootConstructionOf(oldOwner, construction)
                ? Optional<ProductInstanceId>.None : constructionInsertion;
            _constructions.AddReplacement(oldInstanceId, new ConvertedConstructions.OldInstanceReplacement(oldOwner, oldInstance, construction, constructionInsertionOrNone));
        }
        errorDescription = null;
        return true;
    }

    /// <summary>
    /// False when the owner has no root construction in the cache or it is a different product.
    /// </summary>
    private bool IsRootConstructionOf(IProduct owner, ProductId construction)
    {
        var ownerReadOnly = owner.AsReadOnly();
        return _rootConstructionProducts.TryGetRootConstructionProduct(ownerReadOnly, out var rootConstruction) && rootConstruction == construction;
    }

    #endregion

    private sealed partial class ConstructionWithNewChildren
    {
        /// <summary>
        /// Children are consumed in command order; the cursor below marks the next one to hand out.
        /// </summary>
        private readonly ConstantList<NewChildInsertion> _children;
        private int _nextChildPosition;

        internal ConstructionWithNewChildren(IProduct construction, ConstantList<NewChildInsertion> children, TransformationMatrix? placementInParent)
        {
            Guard.ThrowIf.Argument.IsNull(construction);
            // Rejects a default-initialized list so that the frame never walks an uninitialized
            // children list.
            Guard.ThrowIf.Argument.IsStructNotInitialized(children.IsValid, nameof(children));
            Construction = construction;
            _children = children;
            PlacementInParent = placementInParent;
        }

        internal IProduct Construction { get; }
        /// <summary>
        /// Null only for a frame whose construction must not be inserted into the frame beneath it,
        /// such as the root frame.
        /// </summary>
        internal TransformationMatrix? PlacementInParent { get; }
    }
}
