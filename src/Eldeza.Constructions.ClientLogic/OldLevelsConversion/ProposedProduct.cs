using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Constructions.ClientLogic.Resources;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;


/// <summary>
/// Describes how a product is decomposed and inserted into the constructions of a new product.
/// </summary>
/// <strong>
/// This class shall not be implemented in client code.
/// </strong>
public sealed class ProposedProduct
{
   /// <summary>
   /// The proposed new root construction.
   /// </summary>
   private ProposedConstruction? _rootConstruction;
   /// <summary>
   /// The reason why the site of the product cannot be resolved.
   /// </summary>
   private string? _unresolvedSiteConflict;
   /// <summary>
   /// Contains the child constructions not inserted into the children added out of the construction.
   /// </summary>
   private readonly List<ProposedProductInsertion> _definingNestedInsertions = new List<ProposedProductInsertion>();
   /// <summary>
   /// Contains the objects that have this construction in their definitions of the Product.
   /// </summary>
   private readonly List<ProposedProduct> _insertionOwners = new List<ProposedProduct>();
   /// <summary>
   /// Contains the old buildings and levels which have the corresponding constructions added.
   /// </summary>
   private readonly List<ReplacedOldBuildingOrLevel> _oldBuildings = new List<ReplacedOldBuildingOrLevel>();

   /// <summary>
   /// Initializes a new instance of the <see cref="ProposedProduct"/> class.
   /// </summary>
   /// <param name="analyzedProduct"><see cref="AnalyzedProduct"/>.</param>
   /// <param name="order"><see cref="NameOrder"/>.</param>
   /// <exception cref="ArgumentNullException">
   /// <paramref name="analyzedProduct"/> is <see langword="null" />.
   /// </exception>
   internal ProposedProduct(AnalyzedProduct analyzedProduct, int order)
   {
      // The name is read from the analyzed product here, so the guard must run first to turn a
      // null argument into an argument error rather than a null dereference.
      Guard.ThrowIf.Argument.IsNull(analyzedProduct);

      AnalyzedProduct = analyzedProduct;
      NameOrder = order;
      // A product without a name still gets a caption, so notices that quote product names never
      // show an empty pair of quotes.
      Name = ObjectNames.OrUntitled(analyzedProduct.Name);
   }

   /// <summary>
   /// Gets the name of the product.
   /// </summary>
   public string Name { get; }

   /// <summary>
   /// Gets a value indicating whether the <see cref="ProposedProduct">product</see> is inserted into other <see cref="ProposedProduct">products</see>
   /// but not directly into the constructions of a new product.
   /// </summary>
   /// <returns>
   /// <see langword="true" /> if the product is skipped from a new product because only its insertions were converted;
   /// otherwise, <see langword="false" />.
   /// </returns>
   public bool IsOutsideConversion
   {
      get
      {
         // Without an existing root nothing of the product was placed in a construction, so it
         // cannot be only inserted elsewhere.
         if (HasExistingRoot)
         {
            // The product counts as outside the conversion only when it has nothing to convert by
            // itself, defines no insertions and is inserted into other products.
            return AnalyzedProduct.Buildings.Count == 0
                   && AnalyzedProduct.Levels.Count == 0
                   && _definingNestedInsertions.Count == 0
                   && _insertionOwners.Count > 0;
         }

         return false;
      }
   }

   /// <summary>
   /// Produces a notice about the old buildings and levels that are not converted.
   /// </summary>
   /// <returns>
   /// <see langword="true" /> if some old buildings or levels are not converted; otherwise, <see langword="false" />.
   /// </returns>
   public bool TryGetNotConvertedOldBuildingsAndLevelsNotice([MaybeNullWhen(false)] out string? notice)
   {
      notice = null;

      // Without an existing root there is nothing the old buildings or levels could have been
      // converted under, so no notice is produced.
      ProposedConstruction? rootConstruction = ExistingRootConstruction;
      if (rootConstruction is null)
      {
         return false;
      }

      ConversionRole rootRole = rootConstruction.Role;
      bool withLevels;
      switch (rootRole)
      {
         // A buildings parent root can hold every converted building, so under it nothing stays
         // unconverted for this reason.
         case ConversionRole.BuildingsParent:
            return false;
         case ConversionRole.Level:
         {
            // A root level can hold neither buildings nor other levels, so both old buildings and
            // old levels are listed.
            withLevels = true;
            break;
         }
         case ConversionRole.Building:
         {
            withLevels = false;
            break;
         }
         default:
            // Any role added later must be classified here explicitly instead of silently
            // producing no notice.
            throw new InvalidEnumArgumentException(nameof(rootRole), (int)rootRole, typeof(ConversionRole));
      }

      // When the root can be replaced, unconverted buildings are not caused by the root, so this
      // notice does not apply to them.
      if (CanReplaceExistingRoot)
      {
         return false;
      }

      List<string> conversionError = SelectNotConvertedOldBuildingAndLevelCaptions(withLevels);
      if (conversionError.Count == 0)
      {
         return false;
      }

      // Only the first three names are quoted; with five captions the list ends with a note about
      // two more.
      string nameList = QuotedNameList.Join(conversionError);
      // The singular or plural wording depends on the full count, not on how many names the list
      // shows.
      bool isSingle = conversionError.Count == 1;
      notice = withLevels
                  ? DescribeOldBuildingsAndLevelsNotConvertedIntoRootLevel(rootConstruction, nameList, isSingle)
                  : DescribeNotConvertedBuildings(rootConstruction, nameList, isSingle);
      return true;
   }

   /// <summary>
   /// Collects the captions of the old buildings and levels that are not built yet.
   /// </summary>
   private List<string> SelectNotConvertedOldBuildingAndLevelCaptions(bool withLevels)
   {
      var result = new List<string>();
      // Old buildings correspond to new building sections.
      foreach (ReplacedOldBuildingOrLevel oldBuilding in _oldBuildings)
      {
         // Entries that only group levels without a building have no building caption of their own
         // and are skipped here.
         if ((oldBuilding.IsLevelsWithoutBuilding == false) && (oldBuilding.Construction is null))
         {
            string notConvertedBuildingError = ConstructionCaptions.JoinNameAndNumber(oldBuilding.Name, oldBuilding.Number);
            result.Add(notConvertedBuildingError);
         }
      }

      if (!withLevels)
      {
         return result;
      }

      // Levels are collected only after all buildings, so building captions always come first in
      // the notice.
      foreach (ReplacedOldBuildingOrLevel oldBuilding in _oldBuildings)
      {
         foreach (ReplacedOldBuildingOrLevel oldLevel in oldBuilding.Levels.ToReadOnly())
         {
            if (oldLevel.Construction is null)
            {
               string notConvertedBuildingError = ConstructionCaptions.JoinNameAndNumber(oldLevel.Name, oldLevel.Number);
               result.Add(notConvertedBuildingError);
            }
         }
      }

      return result;
   }

   /// <summary>
   /// Initializes a diagnostic notice for not converted building sections.
   /// </summary>
   string DescribeNotConvertedBuildings(ProposedConstruction root, string buildingList, bool isSingle)
   {
      // A root placed in a kept, existing container is explained by that container before any
      // replacement error of the product.
      ProposedConstruction? container = root.Parent;
      if (container is not null && container.IsExisting)
      {
         return DescribeRootInsideConstruction(root, container, buildingList, isSingle);
      }

      string? rootError;
      // A known replacement error of the product is the most exact reason, so it is preferred over
      // the general wording.
      if (AnalyzedProduct.TryGetRootConstructionReplacementError(out rootError))
      {
         if (isSingle == false)
         {
            return Strings.BuildingsNotConvertedBecause(buildingList, rootError);
         }

         return Strings.BuildingNotConvertedBecause(buildingList, rootError);
      }

      // With no container and no replacement error, the remaining reason is that the root is
      // inserted elsewhere.
      string description = DescribeRootInsertedElsewhere(root);
      if (isSingle == false)
      {
         return Strings.BuildingsNotConverted(buildingList, description);
      }

      return Strings.BuildingNotConverted(buildingList, description);
   }

   /// <summary>
   /// Describes that the root construction is replaced but that it duplicates another product.
   /// </summary>
   static string DescribeRootInsertedElsewhere(ProposedConstruction root)
   {
      ConstructionKind rootKind = root.Kind;
      string rootName = ConstructionCaptions.JoinNameAndNumber(root.Name, root.Number);
      string result;
      switch (rootKind)
      {
         case ConstructionKind.Building:
            result = Strings.RootBuildingInsertedElsewhere(rootName);
            break;
         case ConstructionKind.BuildingSection:
            result = Strings.RootBuildingSectionInsertedElsewhere(rootName);
            break;
         // The callers reach this method only with a root whose role is Building, so the other
         // kinds are treated as a broken state, not as a notice.
         case ConstructionKind.Unspecified:
         case ConstructionKind.Level:
         case ConstructionKind.BuildingsParent:
            throw new InvalidOperationException("Only a root building or building section is replaced");
         default:
            throw new InvalidEnumArgumentException(nameof(rootKind), (int)rootKind, typeof(ConstructionKind));
      }
      return result;
   }

   /// <summary>
   /// One or more old buildings were not converted although they have to be converted to make a product without
   /// removing the construction containing the root of the new product.
   /// </summary>
   static string DescribeRootInsideConstruction(ProposedConstruction root, ProposedConstruction rootParent, string buildingList, bool isSingle)
   {
      string rootName = ConstructionCaptions.JoinNameAndNumber(root.Name, root.Number);
      string parentName = ConstructionCaptions.JoinNameAndNumber(rootParent.Name, rootParent.Number);
      string mainDescription = isSingle
                                  ? Strings.BuildingNotConvertedRootInsideConstruction(buildingList, rootName, parentName)
                                  : Strings.BuildingsNotConvertedRootInsideConstruction(buildingList, rootName, parentName);
      // A hint to make the container the root is added only when the container is a buildings
      // parent.
      if (rootParent.Role != ConversionRole.BuildingsParent)
      {
         return mainDescription;
      }

      string cureDescription = isSingle
                                  ? Strings.MakeConstructionRootToConvertBuilding(parentName)
                                  : Strings.MakeConstructionRootToConvertBuildings(parentName);
      // The hint follows the main sentence so the reason is read before the remedy.
      return Sentences.Join(mainDescription, cureDescription);
   }

   /// <summary>
   /// Initializes a diagnostic notice for buildings and levels that are not converted because all of them would be
   /// merged into one root level.
   /// </summary>
   static string DescribeOldBuildingsAndLevelsNotConvertedIntoRootLevel(ProposedConstruction rootLevel, string nameList, bool isSingle)
   {
      string rootError = Strings.RootLevelHoldsNoBuildingsOrOtherLevels(ConstructionCaptions.JoinNameAndNumber(rootLevel.Name, rootLevel.Number));
      if (isSingle == false)
      {
         return Strings.BuildingsNotConvertedBecause(nameList, rootError);
      }

      return Strings.BuildingNotConvertedBecause(nameList, rootError);
   }

   /// <summary>
   /// Gets the product that has been converted into constructions of a new product.
   /// </summary>
   internal AnalyzedProduct AnalyzedProduct { get; }

   /// <summary>
   /// Gets the order of the product name among all the product names included in the new product.
   /// </summary>
   /// <remarks>
   /// The order of a product name is used to make names of all constructions unique. The root construction name
   /// contains the product name only if the product is the root product.
   /// </remarks>
   internal int NameOrder { get; }

   /// <summary>
   /// Gets the identifier of the product.
   /// </summary>
   internal ProductId Id => AnalyzedProduct.Id;

   /// <summary>
   /// Gets the placement of the existing root construction.
   /// </summary>
   internal TransformationMatrix ExistingRootPlacement { get; private set; } = TransformationMatrix.Identity;

   /// <summary>
   /// Gets the placement of the new root construction.
   /// </summary>
   /// <returns>
   /// If <see cref="IsExistingRootReplaced"/> is <see langword="true" />, the root construction is added with the new
   /// placement; otherwise, the existing root construction has been removed.
   /// </returns>
   internal TransformationMatrix NewRootPlacement { get; private set; } = TransformationMatrix.Identity;

   /// <summary>
   /// Gets a value indicating whether the root construction can not be inserted.
   /// </summary>
   /// <returns>
   /// The building sections can not be inserted into a product inserted into itself, including indirectly.
   /// </returns>
   internal bool HasRootConstructionInsertionError
   {
      get
      {
         // Only whether an error exists matters here; its text is discarded.
         string? _;
         return AnalyzedProduct.TryGetRootConstructionInsertionError(out _);
      }
   }

   /// <summary>
   /// Gets the old root before its replacement.
   /// </summary>
   internal ProposedConstruction? ExistingRootConstruction { get; private set; }

   /// <summary>
   /// Gets a value indicating whether the product has an existing root construction.
   /// </summary>
   /// <returns>
   /// The root construction is an already existing construction or the construction inserted out of any construction,
   /// including the root construction of the product to convert.
   /// </returns>
   internal bool HasExistingRoot => !(ExistingRootConstruction is null);

   /// <summary>
   /// Gets a value indicating whether the existing root construction is either replaced by another construction or
   /// kept by itself.
   /// </summary>
   /// <returns>
   /// A root building can not be replaced by another construction because the building does not belong to any
   /// construction in a new product.
   /// </returns>
   internal bool CanReplaceExistingRoot
   {
      get
      {
         var container = ExistingRootConstruction;
         // Only a building root that is not inside a kept existing construction can be replaced.
         if ((container is not null) && (container.Role == ConversionRole.Building)
                                   && ((container.Parent is null) || container.Parent.IsExisting == false))
         {
            // A root at the top of an insertion cycle would end up inserted into itself, so it is
            // never replaced.
            return (container.IsTopOfInsertionCycle == false)
                   && (AnalyzedProduct.TryGetRootConstructionReplacementError(out var _) == false);
         }
         return false;
      }
   }

   /// <summary>
   /// Gets a value indicating whether the product root construction is replaced by itself or another construction,
   /// usually a building with a level as the root.
   /// </summary>
   /// <returns>
   /// A building section can be replaced if a building section is not the <see cref="ConversionRole.BuildingsParent"/>
   /// or the only <see cref="ConversionRole.Level" />.
   /// </returns>
   internal bool IsExistingRootReplaced
   {
      get
      {
         if (!CanReplaceExistingRoot)
         {
            return false;
         }

         // Replacement needs at least one old building actually added as a building; otherwise the
         // existing root stays.
         foreach (ReplacedOldBuildingOrLevel oldBuilding in _oldBuildings)
         {
            ProposedConstruction? construction = oldBuilding.Construction;
            if ((construction is not null) && construction.IsAddedBuilding)
            {
               return true;
            }
         }

         return false;
      }
   }

   /// <summary>
   /// Gets a value indicating whether the existing root construction is inserted into the new product.
   /// </summary>
   /// <remarks>
   /// <list type="bullet">
   /// <item>The existing root construction is kept if a product has neither buildings nor old levels
   /// without coinciding levels.</item>
   /// <item>If a product has buildings or levels without coinciding levels, the existing root construction is replaced
   /// with a new construction.</item>
   /// <item>The existing root construction is kept if a new construction cannot be inserted into a container.</item>
   /// <item>A product without an existing root does not keep an existing construction.</item>
   /// </list>
   /// </remarks>
   internal bool KeepsExistingRoot => HasExistingRoot && !IsExistingRootReplaced;

   /// <summary>
   /// Gets a collection containing all child constructions of the Product to convert except those of them which are added inside another child
   /// construction.
   /// </summary>
   /// <returns>
   /// If an instance of an insertion product holds several instances of a child product, only one child construction is added,
   /// and all other insertions of the child product are skipped.
   /// </returns>
   internal IReadOnlyList<ProposedProductInsertion> DefiningNestedInsertions => _definingNestedInsertions;

   /// <summary>
   /// Gets a collection containing the products this product is inserted into.
   /// </summary>
   internal IReadOnlyList<ProposedProduct> InsertionOwners => _insertionOwners;

   /// <summary>
   /// Gets the old buildings and levels which are replaced with the corresponding constructions in the new product.
   /// </summary>
   internal IReadOnlyList<ReplacedOldBuildingOrLevel> OldBuildings => _oldBuildings;

   /// <summary>
   /// Gets a value indicating whether at least one construction is added into the converted product.
   /// </summary>
   /// <returns>
   /// Products that are only inserted are not converted.
   /// </returns>
   internal bool IsConverted
   {
      get
      {
         // A proposed root counts only when it really replaces the existing root; a kept root adds
         // nothing new.
         if ((_rootConstruction is not null) && !KeepsExistingRoot)
         {
            return true;
         }

         // Any single converted old building or level is enough, so the search stops at the first
         // one found.
         foreach (ReplacedOldBuildingOrLevel oldBuilding in _oldBuildings)
         {
            if (oldBuilding.Construction is not null)
            {
               return true;
            }

            foreach (ReplacedOldBuildingOrLevel oldLevel in oldBuilding.Levels.ToReadOnly())
            {
               if (oldLevel.Construction is not null)
               {
                  return true;
               }
            }
         }

         return false;
      }
   }

   /// <summary>
   /// Gets the construction serving as the root of the product.
   /// </summary>
   /// <param name="rootConstruction">
   /// When this method returns, contains the root construction of the new product. This parameter is passed uninitialized.
   /// </param>
   /// <returns>
   /// <see langword="true" /> if the product is inserted into other products or its structure is converted; otherwise, <see langword="false" />.
   /// </returns>
   /// <remarks>
   /// This method takes the construction of the proposed product to produce the <see cref="ProposedProductInsertion"/>s for the other products.
   /// </remarks>
   public bool TryGetRootConstruction([MaybeNullWhen(false)] out ProposedConstruction? rootConstruction)
   {
      // A kept existing root takes precedence over a proposed root, which is ignored in that case.
      rootConstruction = KeepsExistingRoot ? ExistingRootConstruction : _rootConstruction;
      return rootConstruction is not null;
   }

   /// <summary>
   /// Gets the replaced root construction.
   /// </summary>
   /// <param name="replacedRootConstruction">
   /// When this method returns, contains the old construction the new one replaces, or <see langword="null" />.
   /// This parameter is passed uninitialized.
   /// </param>
   /// <returns>
   /// <see langword="true" /> if the root construction of the proposed product replaces a construction in another
   /// product; otherwise, <see langword="false" />.
   /// </returns>
   public bool TryGetReplacedRootConstruction([MaybeNullWhen(false)] out ProposedConstruction? replacedRootConstruction)
   {
      // Only a root that is actually replaced is reported, so callers get null whenever the
      // existing root is kept.
      replacedRootConstruction = IsExistingRootReplaced ? ExistingRootConstruction : null;
      return replacedRootConstruction is not null;
   }

   /// <summary>
   /// Produces a description of an error that prevents a new root construction from being inserted.
   /// </summary>
   /// <param name="errorDescription">
   /// When this method returns, contains a text describing why the new root construction can not be added, or <see langword="null" />.
   /// This parameter is passed uninitialized.
   /// </param>
   /// <returns>
   /// <see langword="true" /> if the root building cannot be inserted; otherwise, <see langword="false" />.
   /// </returns>
   /// <remarks>
   /// The method returns <see langword="true" /> in these cases:
   /// <list type="bullet">
   /// <item>
   /// At least two buildings have no custom option.
   /// </item>
   /// <item>
   /// Custom options of different notions are mapped to each other.
   /// </item>
   /// <item>
   /// The new product has no custom options at all.
   /// </item>
   /// </list>
   /// </remarks>
   public bool TryGetRootConstructionInsertionError([MaybeNullWhen(false)] out string? errorDescription)
   {
      return AnalyzedProduct.TryGetRootConstructionInsertionError(out errorDescription);
   }

   /// <summary>
   /// Produces the restriction preventing insertion of the products that keep their existing roots.
   /// </summary>
   /// <param name="reason">
   /// When this method returns, contains a text describing why some of the new root constructions can't be inserted, or
   /// <see langword="null" />. This parameter is passed uninitialized.
   /// </param>
   /// <returns>
   /// <see langword="true" /> if the products that keep their existing conditions can't be inserted; otherwise, <see
   /// langword="false" />.
   /// </returns>
   /// <remarks>
   /// In the MIP case, an ISM or or a MIP project is converted into a new MIP project. Both projects have a site
   /// with the same local coordinate system center; but their north arrows intersect so that they are located in different half-planes
   /// limited by a straight line. For example, the first project north arrow is looking to a northwest, and the second
   /// project north arrow is looking to a northeast. The application does not allow the same site to contain different objects
   /// with different orientations, so we can't copy one site if it has different orientation across different projects.
   /// There are many sites with different orientations, so we can't select a special one for a whole product in the
   /// general case. It would require to make some conversion components or setup controls for every product in the MIP scenario to select the
   /// sites the proposed products are transformed by, so the user session would take much more steps and much more time.
   /// </remarks>
   public bool TryGetUnresolvedSiteConflict([MaybeNullWhen(false)] out string? reason)
   {
      reason = _unresolvedSiteConflict;
      return reason is not null;
   }

   /// <summary>
   /// The placement is taken from the insertion so that the root and its placement are always set
   /// together.
   /// </summary>
   internal void SetExistingRoot(ExistingConstructionInsertion rootInsertion, ProposedConstruction rootConstruction)
   {
      Guard.ThrowIf.Argument.IsNull(rootInsertion);
      Guard.ThrowIf.Argument.IsNull(rootConstruction);

      ExistingRootConstruction = rootConstruction;
      ExistingRootPlacement = rootInsertion.PlacementInParent;
   }

   internal void AddDefiningNestedInsertion(ProposedProductInsertion insertion)
   {
      Guard.ThrowIf.Argument.IsNull(insertion);

      _definingNestedInsertions.Add(insertion);
      // The reverse link is kept in the inserted product, so both sides of an insertion stay
      // consistent without another call.
      insertion.Product._insertionOwners.Add(this);
   }

   internal void AddOldBuilding(ReplacedOldBuildingOrLevel oldBuilding)
   {
      Guard.ThrowIf.Argument.IsNull(oldBuilding);

      _oldBuildings.Add(oldBuilding);
   }

   internal void SetProposedRoot(ProposedConstruction rootConstruction, TransformationMatrix rootPlacement)
   {
      Guard.ThrowIf.Argument.IsNull(rootPlacement);
      // A proposed root would be ignored while the existing root is kept, so setting one then is
      // refused.
      Guard.ThrowIf.Precondition.Failed(KeepsExistingRoot == false, "The existing root construction is not changed");

      _rootConstruction = rootConstruction;
      NewRootPlacement = rootPlacement;
   }

   internal void SetUnresolvedSiteConflict(string reason)
   {
      // A null reason clears the conflict, as the query reports a conflict only for a non-null
      // reason.
      _unresolvedSiteConflict = reason;
   }
}
