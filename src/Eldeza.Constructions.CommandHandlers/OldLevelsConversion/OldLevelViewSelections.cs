/*
 * Rewrites the view selections of one product so that references to old levels become references
 * to the constructions that replaced them. The static entry point creates one instance per product
 * and goes through each model view. For each view it converts the current level into a current
 * construction and the hidden levels into hidden constructions, then adds a summary entry for each
 * of the two that failed. The instance keeps the product, the construction mapping and one flag.
 * The flag makes sure the construction view families are added to the product at most once, even
 * when several views lack them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion
{
  internal sealed class OldLevelViewSelections
  {
    private readonly IProduct _product;
    private readonly ConvertedConstructions _constructions;
    /// <summary>
    /// Set after ConstructionViewFamilies.EnsureAddedToViews has run for this product, so it is not
    /// run again for later views.
    /// </summary>
    private bool _areConstructionSelectionsAdded;
    private OldLevelViewSelections(IProduct product, ConvertedConstructions constructions)
    {
      _product = product;
      _constructions = constructions;
    }

    internal static void ReplaceWithConstructionSelections(
      IProduct product,
      ConvertedConstructions constructions,
      ConversionSummary summary)
    {
      Guard.ThrowIf.Argument.IsNull(product, nameof(product));
      Guard.ThrowIf.Argument.IsNull(constructions, nameof(constructions));
      Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
      var self = new OldLevelViewSelections(product, constructions);
      foreach (IProductView view in product.ModelViews)
      {
        // Both conversions run for every view, even when the first one fails.
        self.ReplaceCurrentLevel(view, out bool currentLevelFail);
        self.ReplaceHiddenLevels(view, out bool hiddenLevelsFail);
        if (currentLevelFail || hiddenLevelsFail)
        {
          var readOnlyProduct = product.AsReadOnly();
          string viewName = view.AsReadOnly().GetViewName();
          if (currentLevelFail)
            summary.Add(Strings.ViewCurrentLevelNotReplaced, readOnlyProduct, viewName);
          if (hiddenLevelsFail)
            summary.Add(Strings.ViewHiddenLevelsNotReplaced, readOnlyProduct, viewName);
        }
      }
    }

    private void ReplaceCurrentLevel(IProductView view, out bool hasFailed)
    {
      hasFailed = false;
      if (!view.TryGetPredefinedFamily(out ViewPredefinedFamily<IViewCurrentLevel> levelFamily))
      {
        return;
      }
      InstanceId levelId = levelFamily.Facade().LevelId;
      // An empty level id means the view has no current level, so there is nothing to convert.
      if (levelId.IsEmpty())
      {
        return;
      }
      ConstructionSearchResult searchResult = _constructions.FindReplacingConstruction(
        _product.AsReadOnly(),
        levelId,
        out ProductInstanceId constructionId);
      switch (searchResult)
      {
        // The old level is still present, so the view keeps pointing at it.
        case ConstructionSearchResult.OldInstanceNotReplaced:
          return;
        // The referenced level no longer exists, so the stale id is cleared without counting as a
        // failure.
        case ConstructionSearchResult.OldInstanceNotFound:
          levelFamily.EditableFacade().ClearValue(family => family.LevelId);
          break;
        // The level id is cleared, but no single construction can take its place, so the view is
        // reported.
        case ConstructionSearchResult.NotInConstructionTree:
        case ConstructionSearchResult.RepeatedInConstructionTree:
          levelFamily.EditableFacade().ClearValue(family => family.LevelId);
          hasFailed = true;
          break;
        // The level id is cleared. The replacing construction is set only if the view has no
        // current construction yet, so an existing choice is kept.
        case ConstructionSearchResult.Found:
          levelFamily.EditableFacade().ClearValue(family => family.LevelId);
          if (TryGetConstructionSelection(
                view,
                out ViewPredefinedFamily<IViewCurrentConstruction> constructionFamily))
          {
            if (constructionFamily.Facade().ConstructionId.IsEmpty())
            {
              constructionFamily.EditableFacade().SetProperty(
                family => family.ConstructionId,
                constructionId);
            }
          }
          else
          {
            // A failure is reported when the view has no current-construction family, even after
            // the families were added.
            hasFailed = true;
          }
          break;
        default:
          throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
      }
    }
    /// <summary>
    /// Example: hidden levels are A, B and C. A is Found, so its construction is hidden. B is not
    /// replaced, so it stays hidden as a level. C is not found, so it is dropped. The list becomes
    /// [B]. When no level is kept, the list is cleared. When every level is kept, the count test
    /// skips the write and the list stays as it was. Levels that end in NotInConstructionTree or
    /// RepeatedInConstructionTree are also dropped, and they set hasFailed.
    /// </summary>
    private void ReplaceHiddenLevels(IProductView view, out bool hasFailed)
    {
      hasFailed = false;
      if (!view.TryGetPredefinedFamily(out ViewPredefinedFamily<IVisibleLevelsSelection> levelsFamily))
      {
        return;
      }
      IReadOnlyList<InstanceId> hiddenLevel = levelsFamily.Facade().HiddenLevelIds;
      if (hiddenLevel.Count == 0)
      {
        return;
      }
      IReadOnlyProduct product = _product.AsReadOnly();
      var hiddenLevelsNotFound = new List<InstanceId>();
      var constructionIdsToHide = new List<InstanceId>();
      foreach (InstanceId levelId in hiddenLevel.ToReadOnly())
      {
        ConstructionSearchResult searchResult = _constructions.FindReplacingConstruction(
          product,
          levelId,
          out ProductInstanceId constructionId);
        switch (searchResult)
        {
          case ConstructionSearchResult.OldInstanceNotFound:
            break;
          case ConstructionSearchResult.OldInstanceNotReplaced:
            hiddenLevelsNotFound.Add(levelId);
            break;
          case ConstructionSearchResult.Found:
            constructionIdsToHide.Add(constructionId.AsUntyped());
            break;
          case ConstructionSearchResult.NotInConstructionTree:
          case ConstructionSearchResult.RepeatedInConstructionTree:
            hasFailed = true;
            break;
          default:
            throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
        }
      }
      // The construction selection is looked up, and possibly added, only when there is at least
      // one construction to hide.
      if (constructionIdsToHide.Count > 0)
      {
        if (!TryHideConstructions(view, constructionIdsToHide.ToReadOnly()))
        {
          hasFailed = true;
        }
      }
      if (hiddenLevelsNotFound.Count == 0)
      {
        levelsFamily.EditableFacade().ClearValue(family => family.HiddenLevelIds);
      }
      else if (hiddenLevelsNotFound.Count < hiddenLevel.Count)
      {
        levelsFamily.EditableFacade().SetProperty(
          family => family.HiddenLevelIds,
          hiddenLevelsNotFound);
      }
    }

    /// <summary>
    /// Merges the ids into the view's hidden constructions. Existing entries keep their order and
    /// new ids are appended without duplicates. Returns false only when the view has no
    /// visible-constructions family.
    /// </summary>
    private bool TryHideConstructions(
      IProductView view,
      ReadOnlyList<InstanceId> constructionIdsToHide)
    {
      if (!TryGetConstructionSelection(
            view,
            out ViewPredefinedFamily<IVisibleConstructionsSelection> selection))
      {
        return false;
      }
      var ids = new List<InstanceId>(selection.Facade().HiddenConstructionIds);
      foreach (InstanceId constructionId in constructionIdsToHide)
      {
        if (!ids.Contains(constructionId))
        {
          ids.Add(constructionId);
        }
      }
      selection.EditableFacade().SetProperty(
        family => family.HiddenConstructionIds,
        ids);
      return true;
    }
    /// <summary>
    /// On the first miss for this product, adds the construction families through
    /// ConstructionViewFamilies.EnsureAddedToViews and looks again. Later misses return false
    /// straight away, because adding has already been tried.
    /// </summary>
    private bool TryGetConstructionSelection<TFamily>(
      IProductView view,
      out ViewPredefinedFamily<TFamily> family)
      where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
      if (view.TryGetPredefinedFamily(out family))
      {
        return true;
      }
      if (_areConstructionSelectionsAdded)
      {
        return false;
      }
      ConstructionViewFamilies.EnsureAddedToViews(_product);
      _areConstructionSelectionsAdded = true;
      return view.TryGetPredefinedFamily(out family);
    }
  }
}
