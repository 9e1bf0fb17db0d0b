using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Constructions.ClientLogic.Resources;
using Eldeza.Functional;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
/// The data about an old building or an old level replaced by a building or a level
/// </summary>
/// <remarks>
/// The conversion to buildings and levels minimizes changes to the old building or the old levels and the placement of their components
/// </remarks>
public sealed partial class ReplacedOldBuildingOrLevel
{
    #region Private structs

    private readonly Optional<ProductInstanceId> _instance;

    private readonly ReplacedOldBuildingOrLevel? _oldBuilding;
    private readonly List<ReplacedOldBuildingOrLevel> _levels = new();

    private ProposedConstruction? _placementReference;

    #endregion

    #region Static factory methods

    /// <summary>
    /// Returns the data of an old building from the instance of a building constructor or a building component
    /// </summary>
    /// <param name="product">The product of the old building</param>
    /// <param name="name">The name of the old building</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="product"/> or <paramref name="name"/> is <see langword="null"/></exception>
    /// <exception cref="System.InvalidOperationException">
    /// 
    /// <para>
    /// <paramref name="instance"/> is not initialized
    /// </para>
    /// 
    /// -or-
    /// 
    /// <para>
    /// <paramref name="placement"/> is not initialized
    /// </para>
    /// 
    /// </exception>
    internal static ReplacedOldBuildingOrLevel OfOldBuilding(ProposedProduct product, ProductInstanceId instance, string name, TransformationMatrix placement)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instance.IsValid);
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(placement);

        // An old building has no number or custom options, so it gets an empty number and an empty
        // list.
        return new ReplacedOldBuildingOrLevel(product, instance, null, NameOfOldBuilding(name), string.Empty, placement, ConstantList<FamilyFacadeId>.Empty);
    }

    /// <summary>
    /// Returns the data of levels without building of a product
    /// </summary>
    /// <param name="product">The product of the old building</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="product"/> is <see langword="null"/></exception>
    internal static ReplacedOldBuildingOrLevel OfLevelsWithoutBuilding(ProposedProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        // Levels without building have no instance and an identity placement, so their levels'
        // placements stay unchanged by this entry.
        return new ReplacedOldBuildingOrLevel(product, Optional<ProductInstanceId>.None, null, Strings.LevelsWithoutBuilding, string.Empty, TransformationMatrix.Identity, ConstantList<FamilyFacadeId>.Empty);
    }

    /// <summary>
    /// Returns the final name of a building
    /// </summary>
    /// <param name="name">The user-entered name of the building</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="name"/> is <see langword="null"/></exception>
    internal static string NameOfOldBuilding(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        // Whitespace-only names count as empty and get the default building name; null is rejected
        // above.
        return string.IsNullOrWhiteSpace(name) ? Strings.DefaultBuildingName : name;
    }
    /// <summary>
    /// Adds the data of an old level to its old levels
    /// </summary>
    /// <param name="instance">The instance of the level constructor or the level component of the old level</param>
    /// <param name="number">The number of the old level</param>
    /// <param name="name">The name of the old level</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="number"/>, <paramref name="name"/>, <paramref name="placement"/> or <paramref name="customOptions"/> is <see langword="null"/></exception>
    /// <exception cref="System.InvalidOperationException">
    /// 
    /// <para>
    /// <paramref name="instance"/> is not initialized
    /// </para>
    /// 
    /// -or-
    /// 
    /// <para>
    /// <paramref name="placement"/> is not initialized
    /// </para>
    /// 
    /// -or-
    /// 
    /// <para>
    /// <paramref name="customOptions"/> is not initialized
    /// </para>
    /// 
    /// -or-
    /// 
    /// <para>
    /// This method has been executed for an old building
    /// </para>
    /// 
    /// </exception>
    internal ReplacedOldBuildingOrLevel AddLevel(ProductInstanceId instance, string number, string name, TransformationMatrix placement, ConstantList<FamilyFacadeId> customOptions)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instance.IsValid);
        Guard.ThrowIf.Argument.IsNull(number);
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(placement);
        Guard.ThrowIf.Argument.IsStructNotInitialized(customOptions.IsValid);
        // Only a top-level entry (old building or levels without building) has a null parent, so
        // levels are never nested below a level.
        Guard.ThrowIf.Precondition.Failed(_oldBuilding == null, "Levels are added to an old building or to levels without a building");

        // Blank or whitespace names fall back to the default level name, mirroring
        // NameOfOldBuilding.
        string levelName = string.IsNullOrWhiteSpace(name) ? Strings.DefaultLevelName : name;
        var level = new ReplacedOldBuildingOrLevel(Product, instance, this, levelName, number, placement, customOptions);
        _levels.Add(level);
        return level;
    }
    #endregion

    #region Public properties and methods

    /// <summary>
    /// Returns the name of its product
    /// </summary>
    public string ProductName
    {
        get => Product.Name;
    }

    /// <summary>
    /// Returns the name of an old building or an old level
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Returns the number of an old level
    /// </summary>
    public string Number { get; }

    /// <summary>
    /// Returns the number of its old levels or <c>0</c> if it has no old levels
    /// </summary>
    public int LevelCount
    {
        get => _levels.Count;
    }

    /// <summary>
    /// Returns a value indicating whether it is possible to separate its old building or level
    /// </summary>
    public bool CanSeparate
    {
        get
        {
            ProposedConstruction? construction = Construction;
            // A root that exists adds its own restriction, so it is checked before the
            // role-specific rules.
            if (construction == null || (Product.HasExistingRoot && !CanSeparateFromExistingRoot(construction)))
            {
                return false;
            }

            switch (construction.Role)
            {
                case ConversionRole.Level:
                    return CanSeparateBuildingOfLevel(construction);
                case ConversionRole.Building:
                    // An existing building can always be split off; a new building only when it
                    // replaces more than one old building or level, so the others remain.
                    return construction.IsExisting || construction.ReplacedOldBuildingsOrLevels.Count > 1;
                case ConversionRole.BuildingsParent:
                    // A buildings parent never replaces an old building or level directly, so
                    // reaching it breaks the conversion rules.
                    throw new InvalidOperationException("An old building or level is replaced by a building, a building section or a level");
                default:
                    throw new InvalidOperationException("The conversion role is unknown");
            }
        }
    }

    #endregion

    #region Internal properties

    /// <summary>
    /// Returns the product of its old building or level
    /// </summary>
    internal ProposedProduct Product { get; }

    /// <summary>
    /// Returns the placement of its old building or level
    /// </summary>
    /// <remarks>
    /// <para>
    /// It can be relative to its levels owner that is not its parent in its construction
    /// </para>
    /// 
    /// <para>
    /// If it is relative to its levels owner and then to a reference, it can be relative to its new building or level
    /// </para>
    /// 
    /// </remarks>
    internal TransformationMatrix Placement { get; private set; }

    /// <summary>
    /// Returns the placement of its old building or level in the root of its product existing construction
    /// </summary>
    internal TransformationMatrix PlacementInExistingRoot
    {
        // Removes the existing root's own placement, giving the placement as seen from inside the
        // root rather than from its parent.
        get => Product.ExistingRootPlacement.Inverse() * Placement;
    }

    /// <summary>
    /// Returns its old levels or an empty list if it has no old levels
    /// </summary>
    internal IReadOnlyList<ReplacedOldBuildingOrLevel> Levels
    {
        get => _levels;
    }

    /// <summary>
    /// Returns its old building
    /// </summary>
    /// <exception cref="System.InvalidOperationException">It has no old building because it is an old building even if it is not replaced by a building or a building section</exception>
    internal ReplacedOldBuildingOrLevel OldBuilding
    {
        get
        {
            Guard.ThrowIf.Invariant.Failed(_oldBuilding != null, "An old level belongs to an old building of its product");

            return _oldBuilding;
        }
    }

    /// <summary>
    /// Returns its levels owner
    /// </summary>
    internal ProposedConstruction? LevelsOwner
    {
        // Uses the construction of the old building and falls back to the product's existing root
        // when the old building has not been converted; throws for an old building itself, through
        // OldBuilding.
        get => OldBuilding.Construction ?? Product.ExistingRootConstruction;
    }

    /// <summary>
    /// Returns its custom options or an empty list if it has no custom options and it is a level
    /// </summary>
    internal ConstantList<FamilyFacadeId> CustomOptions { get; }

    /// <summary>
    /// Returns the construction replacing its old building or level
    /// </summary>
    internal ProposedConstruction? Construction { get; set; }

    #endregion

    // Constructors
    #region Initialization

    /// <summary>
    /// Initializes the data of its old building or level
    /// </summary>
    private ReplacedOldBuildingOrLevel(ProposedProduct product, Optional<ProductInstanceId> instance, ReplacedOldBuildingOrLevel? oldBuilding, string name, string number, TransformationMatrix placement, ConstantList<FamilyFacadeId> customOptions)
    {
        Product = product;
        _instance = instance;
        _oldBuilding = oldBuilding;
        Name = name;
        Number = number;
        Placement = placement;
        CustomOptions = customOptions;
    }

    #endregion

    #region Operations

    /// <summary>
    /// Places the old levels and the custom options of its old levels relative to a frame
    /// </summary>
    /// <param name="placementInLevelsFrame">The placement of the old levels and ther custom options in the frame</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="placementInLevelsFrame"/> is <see langword="null"/></exception>
    /// <exception cref="System.InvalidOperationException"><paramref name="placementInLevelsFrame"/> is not initialized</exception>
    internal void PlaceLevelsRelativeTo(TransformationMatrix placementInLevelsFrame)
    {
        Guard.ThrowIf.Argument.IsNull(placementInLevelsFrame);

        // The inverse turns a placement of the current frame in the new frame into the factor
        // ChangeFrame expects; each level is re-expressed in the new frame while the owner's own
        // placement stays unchanged.
        TransformationMatrix currentFramePlacementInNewFrame = placementInLevelsFrame.Inverse();
        foreach (ReplacedOldBuildingOrLevel level in _levels)
        {
            level.ChangeFrame(currentFramePlacementInNewFrame);
        }
    }

    /// <summary>
    /// Tries to return the placement of the old building or level in its levels owner if its levels are added to an added building
    /// </summary>
    /// <param name="levelsOwner">The levels owner of its old building or level if <c>true</c> is returned</param>
    /// <param name="placementInLevelsOwner">The placement of its old levels and of their custom options in its old level owner</param>
    [MemberNotNullWhen(true, nameof(Construction))]
    internal bool TryGetPlacementInLevelsOwner([NotNullWhen(true)]out ProposedConstruction? levelsOwner, out TransformationMatrix placementInLevelsOwner)
    {
        // Only an added building whose levels owner is a level or a buildings parent yields a
        // placement; every other case returns false with the identity as a neutral value.
        if (Construction?.Kind != ConstructionKind.AddedBuilding || LevelsOwner is not { Role: ConversionRole.Level or ConversionRole.BuildingsParent } newLevelsOwner)
        {
            levelsOwner = null;
            placementInLevelsOwner = TransformationMatrix.Identity;
            return false;
        }

        levelsOwner = newLevelsOwner;

        ProposedConstruction? placementReference = _placementReference;
        // With a remembered reference the placement is relative to it, so the reference's own
        // placement in the owner is prepended to bring it back into the owner's frame.
        placementInLevelsOwner = placementReference == null ? Placement : placementReference.SelectPlacementInLevelsOwner(newLevelsOwner) * Placement;
        return true;
    }

    /// <summary>
    /// Makes its placement and the placement of its old levels and of their custom options relative to an element of its construction
    /// </summary>
    /// <param name="placementReference">The element of its construction relative to which its old building or level is placed and its old levels and the custom options of their old levels will be placed</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="placementReference"/> is <see langword="null"/></exception>
    /// <exception cref="System.InvalidOperationException">Its placement is already relative to its element</exception>
    /// <remarks>
    /// It can be its building
    /// </remarks>
    internal void PlaceRelativeTo(ProposedConstruction placementReference)
    {
        Guard.ThrowIf.Argument.IsNull(placementReference);
        // Only one reference at a time: placing twice would stack two inverses, and
        // PlaceRelativeToLevelsOwner undoes just one of them.
        Guard.ThrowIf.Precondition.Failed(_placementReference == null, "The old level is placed relative to its levels owner");

        TransformationMatrix referencePlacementInLevelsOwner = SelectReferencePlacementInLevelsOwner(placementReference);
        // The reference placement is inverted so the stored placement becomes relative to the
        // reference instead of the levels owner; the reference is remembered so the reverse step
        // can undo exactly this product.
        ChangeFrame(referencePlacementInLevelsOwner.Inverse());
        _placementReference = placementReference;
    }

    /// <summary>
    /// Remember the new building or level relative to which the its levels and the custom options of their old levels are placed
    /// </summary>
    /// <param name="placementReference">The new building or level relative to which the  its levels and the custom options of their old levels are placed</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="placementReference"/> is <see langword="null"/></exception>
    /// <exception cref="System.InvalidOperationException">
    /// 
    /// <para>
    /// <paramref name="placementReference"/> is already initialized
    /// </para>
    /// 
    /// -or-
    /// 
    /// <para>
    /// Its construction is initialized
    /// </para>
    /// 
    /// </exception>
    internal void RememberPlacementReference(ProposedConstruction placementReference)
    {
        Guard.ThrowIf.Argument.IsNull(placementReference);
        Guard.ThrowIf.Precondition.Failed(_placementReference == null && Construction == null, "The old level is not in a construction and is placed relative to its levels owner");

        // Unlike PlaceRelativeTo, this only records the reference without changing Placement, so
        // the placement is assumed to be already relative to it.
        _placementReference = placementReference;
    }

    /// <summary>
    /// Restores the placement of its old building or level and of its old levels and of the custom options of their old levels in their levels owner
    /// </summary>
    internal void PlaceRelativeToLevelsOwner()
    {
        ProposedConstruction? placementReference = _placementReference;
        if (placementReference == null)
        {
            // Already relative to the levels owner, so there is nothing to undo and the call is a
            // no-op.
            return;
        }

        TransformationMatrix referencePlacementInLevelsOwner = SelectReferencePlacementInLevelsOwner(placementReference);
        // Multiplying by the uninverted reference placement cancels the inverse applied by
        // PlaceRelativeTo, provided the levels owner has not changed in between.
        ChangeFrame(referencePlacementInLevelsOwner);
        _placementReference = null;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Makes its placement and the placement of its old levels and of the custom options of their old levels relative to another frame
    /// </summary>
    /// <param name="currentFramePlacementInNewFrame">The placement of the current frame in the new frame</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="currentFramePlacementInNewFrame"/> is <see langword="null"/></exception>
    /// <exception cref="System.InvalidOperationException">
    /// 
    /// <para>
    /// <paramref name="currentFramePlacementInNewFrame"/> is not initialized
    /// </para>
    /// 
    /// -or-
    /// 
    /// <para>
    /// Its construction is initialized
    /// </para>
    /// 
    /// </exception>
    /// <remarks>
    /// It can be its building
    /// </remarks>
    private void ChangeFrame(TransformationMatrix currentFramePlacementInNewFrame)
    {
        // As written, a frame change only proceeds while no construction is assigned; once
        // Construction is set, every re-placement path throws here.
        Guard.ThrowIf.Precondition.Failed(Construction == null, "The old level is not in a construction");

        // Left-multiplying re-expresses the placement in the new frame. PlaceRelativeTo applies
        // the inverse of the reference placement and PlaceRelativeToLevelsOwner applies the
        // placement itself, so the pair cancels and restores the original matrix.
        Placement = currentFramePlacementInNewFrame * Placement;
    }

    /// <summary>
    /// Returns the placement of its placement reference in its levels owner
    /// </summary>
    /// <param name="placementReference">Its placement reference</param>
    private TransformationMatrix SelectReferencePlacementInLevelsOwner(ProposedConstruction placementReference)
    {
        ProposedConstruction? levelsOwner = LevelsOwner;
        Guard.ThrowIf.Invariant.Failed(levelsOwner != null, "An old level in a level has an owner of levels");

        return placementReference.SelectPlacementInLevelsOwner(levelsOwner);
    }

    /// <summary>
    /// Returns a value indicating whether an added building or level in its product existing construction can be separated for a reason different than the root of its product existing construction is an added building and cannot replace the existing construction
    /// </summary>
    /// <param name="construction">Its new building or level</param>
    private bool CanSeparateFromExistingRoot(ProposedConstruction construction)
    {
        bool canProductReplaceExistingRoot = Product.CanReplaceExistingRoot;
        if (!canProductReplaceExistingRoot)
        {
            ProposedConstruction? existingRootConstruction = Product.ExistingRootConstruction;
            // When the product cannot replace the root, separation is only possible under a root
            // acting as a buildings parent.
            if (existingRootConstruction is not { Role: ConversionRole.BuildingsParent })
            {
                return false;
            }
        }

        ReplacedOldBuildingOrLevel oldBuilding;
        switch (construction.Role)
        {
            case ConversionRole.Level:
                oldBuilding = OldBuilding;
                break;
            case ConversionRole.Building:
                oldBuilding = this;
                break;
            case ConversionRole.BuildingsParent:
                throw new InvalidOperationException("An old building or level is replaced by a building, a building section or a level");
            default:
                throw new InvalidEnumArgumentException("constructionRole", (int)construction.Role, typeof(ConversionRole));
        }

        // The levels without building grouping can never be separated; when the product cannot
        // replace the root, only an old building converted into an added building can.
        return !oldBuilding.IsLevelsWithoutBuilding && (canProductReplaceExistingRoot ? true : oldBuilding.Construction is { IsAddedBuilding: true });
    }

    /// <summary>
    /// Returns a value indicating whether an added building or an added level by its building in its product existing construction can be separated for a reason different than the root of its product existing construction is an added building and cannot replace the existing construction
    /// </summary>
    /// <param name="level">The added level</param>
    private bool CanSeparateBuildingOfLevel(ProposedConstruction level)
    {
        ReplacedOldBuildingOrLevel oldBuilding = OldBuilding;
        ProposedConstruction? buildingConstruction = oldBuilding.Construction;
        // A new building replacing fewer than two old buildings or levels would be emptied by the
        // split, so separation is refused.
        if (buildingConstruction == null || (!buildingConstruction.IsExisting && buildingConstruction.ReplacedOldBuildingsOrLevels.Count < 2))
        {
            return false;
        }

        if (level.IsExisting)
        {
            return true;
        }

        int replacedLevelCount = 0;
        foreach (ReplacedOldBuildingOrLevel oldLevel in oldBuilding._levels)
        {
            if (oldLevel.Construction == level)
            {
                replacedLevelCount++;
            }
        }

        // Separation needs the level to replace something besides this old building's levels.
        // Example: 3 replaced items, 2 from this building, so 3 > 2 gives true.
        return level.ReplacedOldBuildingsOrLevels.Count > replacedLevelCount;
    }

    #endregion
}
