/*
 * Builds merged property page data for a selection of objects. For each family description it
 * keeps one dictionary of per-field merged states and the list of contributing family ids. The
 * dictionary is seeded from the first family seen and narrowed as each later family is merged in.
 * A builder is created from either family compositions or plain families. AddFamilyCompositions or
 * AddFamilies is then called for each further selected item, and BuildData turns what is left into
 * FamilyDescriptionData plus calculation dependencies. The second class supplies one read-only
 * product id row, whose value is set only when every family's owning product matches the first.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.CalculationDependencies;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
  internal sealed class MergedPropertiesBuilder
  {
    /// <summary>
    /// Keyed by family description; each entry holds the narrowed property states and every family
    /// id merged into it. No method adds entries after construction; the Add methods only remove
    /// entries or clear the dictionary, so the key set only shrinks and HasDataToFurtherMerge turns
    /// false once nothing common remains.
    /// </summary>
    private readonly Dictionary<IFamilyDescription, MergedFamiliesData> _mergedData;
    /// <summary>
    /// Accumulates composition-level dependencies from the constructor and from every
    /// AddFamilyCompositions call; BuildData pairs it with the family-level dependencies it
    /// collects itself.
    /// </summary>
    private readonly CalculationDependenciesCompositionsData _calculationDependenciesCompositionsData = new CalculationDependenciesCompositionsData();

    /// <summary>
    /// Seeds the merge from the first object's compositions. Only single-family descriptions whose
    /// family type is not ISpaceDrawable enter the dictionary. When a description repeats in the
    /// list, the first family found keeps the entry and later ones are skipped rather than merged,
    /// so duplicates never reach Dictionary.Add.
    /// </summary>
    public MergedPropertiesBuilder(IReadOnlyList<IReadOnlyFamilyComposition> familyCompositions,
                                   IConcurrentCustomPropertyInstanceValueSetterProvider setterProvider,
                                   IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
      ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
      ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));
      ThrowIf.Argument.IsNull(familyCompositions, nameof(familyCompositions));

      _calculationDependenciesCompositionsData.AddFamilyListDependencies(familyCompositions);
      var mergedData = new Dictionary<IFamilyDescription, MergedFamiliesData>();
      foreach (var composition in familyCompositions)
      {
        foreach (var family in composition.Families)
        {
          var familyDescription = family.FamilyDescription;

          //Объекты, скрываемые свойством формы Space, не отображаются описанным ниже способом - для них будут свои способы отображения на форме
          if (!familyDescription.IsSingleFamily || typeof(ISpaceDrawable).IsAssignableFrom(familyDescription.FamilyType) || mergedData.ContainsKey(familyDescription))
          {
            continue;
          }

          // The first family's properties become the starting states, and FamilyIds starts with
          // its id.
          var mergedFamilyData = new MergedFamiliesData(family.Id, BuildFamilyInitialData(family, setterProvider, rangeValidValuesProvider));
          mergedData.Add(familyDescription, mergedFamilyData);
        }
      }

      _mergedData = mergedData;
    }

    /// <summary>
    /// Seeds the merge from a plain family list with no single-family or ISpaceDrawable filter and
    /// no composition dependencies. Dictionary.Add throws ArgumentException if two families have
    /// equal descriptions.
    /// </summary>
    public MergedPropertiesBuilder(IReadOnlyList<IReadOnlyFamily> families,
                                   IConcurrentCustomPropertyInstanceValueSetterProvider setterProvider,
                                   IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
      ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));
      ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
      ThrowIf.Argument.IsNull(families, nameof(families));

      var mergedData = new Dictionary<IFamilyDescription, MergedFamiliesData>();
      foreach (var family in families)
      {
        var mergedFamilyData = new MergedFamiliesData(family.Id, BuildFamilyInitialData(family, setterProvider, rangeValidValuesProvider));
        mergedData.Add(family.FamilyDescription, mergedFamilyData);
      }

      _mergedData = mergedData;
    }


    /// <summary>
    /// Возвращает true, если существует хотя бы одна пара FamilyDescription-FamilyId с которой возможно объединение
    /// </summary>
    public bool HasDataToFurtherMerge => _mergedData.Count != 0;

    /// <summary>
    /// Narrows the existing entries with the next object's compositions. For each remaining
    /// description, the compositions are searched in order and only the first family found by
    /// FacadeId is merged. A description that is not single-family is dropped, and so is one found
    /// in none of the compositions.
    /// </summary>
    public void AddFamilyCompositions(IReadOnlyList<IReadOnlyFamilyComposition> familyCompositions,
                                      IConcurrentCustomPropertyInstanceValueSetterProvider setterProvider,
                                      IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
      ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
      ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));
      ThrowIf.Argument.IsNull(familyCompositions, nameof(familyCompositions));

      _calculationDependenciesCompositionsData.AddFamilyListDependencies(familyCompositions);
      foreach (var (familyDescription, mergedFamilyData) in _mergedData)
      {
        //Пары FamilyDescription-FamilyID, где превышено ограничение на число FamilyId удаляем
        if (!familyDescription.IsSingleFamily)
        {
          _mergedData.Remove(familyDescription);
          continue;
        }

        // Reset for each description. Because the inner loop breaks right after a hit, this is
        // still null afterwards only if no composition had a family with this FacadeId.
        IReadOnlyFamily? singleCompositionFamily = null;
        foreach (var composition in familyCompositions)
        {
          singleCompositionFamily = composition.FirstOrDefaultFamily(familyDescription.FacadeId);
          if (singleCompositionFamily == null)
          {
            continue;
          }

          MergeFamily(singleCompositionFamily, mergedFamilyData, setterProvider, rangeValidValuesProvider);
          break;
        }

        //Пара FamilyDescription-FamilyID не встречается ни в одном семействе из переданного списка
        if (singleCompositionFamily == null)
        {
          _mergedData.Remove(familyDescription);
        }
      }
    }

    /// <summary>
    /// Narrows the entries with another object's families. Descriptions absent from the list are
    /// removed first. Then, if any family's description has no entry, everything is cleared.
    /// Example: entries {A, B} and families {A, C}: B is removed, and C has no entry, so the
    /// dictionary ends empty. This happens even if C comes before A and A is never merged.
    /// </summary>
    public void AddFamilies(IReadOnlyList<IReadOnlyFamily> families, IConcurrentCustomPropertyInstanceValueSetterProvider setterProvider, IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
      ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
      ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));
      ThrowIf.Argument.IsNull(families, nameof(families));

      // Set of incoming descriptions, used for the membership test in the removal loop.
      var familyDescriptions = families.Select(f => f.FamilyDescription).ToHashSet();
      foreach (var familyDescription in _mergedData.Keys)
      {
        //Пары FamilyDescription-FamilyID, не встречающиеся в представленном списке семейств удаляем
        if (!familyDescriptions.Contains(familyDescription))
        {
          _mergedData.Remove(familyDescription);
        }
      }

      foreach (var family in families)
      {
        var familyDescription = family.FamilyDescription;

        //Пара FamilyDescription - FamilyID не существуют, закрываем процедуру усечения
        if (!_mergedData.TryGetValue(familyDescription, out var mergedFamilyData))
        {
          _mergedData.Clear();
          return;
        }

        //Существующие пары FamilyDescription-FamilyID усекаем до значений из семейства
        MergeFamily(family, mergedFamilyData, setterProvider, rangeValidValuesProvider);
      }
    }

    /// <summary>
    /// Turns each surviving entry into a FamilyDescriptionData, recording description and property
    /// dependencies along the way. With an empty dictionary it returns an empty list whose
    /// dependencies hold only the composition data.
    /// </summary>
    public MergingResult BuildData(IConcurrentAdditionalPropertiesBuilder additionalPropertiesBuilder, IRepositoryReadConnection readConnection, bool isReadOnlyPropertyPage)
    {
      ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));
      ThrowIf.Argument.IsNull(additionalPropertiesBuilder, nameof(additionalPropertiesBuilder));

      var familyDescriptionsData = new List<FamilyDescriptionData>(_mergedData.Count);
      var familyDependencies = new CalculationFamilyDependenciesData();

      foreach (var (familyDescription, mergedFamilies) in _mergedData)
      {
        familyDependencies.AddDescriptionDependency(familyDescription);

        var familyDescriptionData = BuildFamilyDescription(familyDescription, mergedFamilies, familyDependencies, additionalPropertiesBuilder, readConnection, isReadOnlyPropertyPage);
        familyDescriptionsData.Add(familyDescriptionData);
      }

      var fullCalculationDependenciesData = new FullCalculationDependenciesData(_calculationDependenciesCompositionsData, familyDependencies);
      return new MergingResult(familyDescriptionsData, fullCalculationDependenciesData);
    }

    /// <summary>
    /// Records the family id, then merges each still-common field with this family's state for the
    /// same field. A false result from MergeWith removes the field, so a field survives only while
    /// every merged family passes the PropertyMergedState check. Once no fields remain, the id is
    /// still recorded but no properties are read.
    /// </summary>
    private static void MergeFamily(IReadOnlyFamily family, MergedFamiliesData mergedFamilyData, IConcurrentCustomPropertyInstanceValueSetterProvider setterProvider, IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
      mergedFamilyData.FamilyIds.Add(family.Id);
      var mergedProperties = mergedFamilyData.MergedProperties;
      if (mergedProperties.Count == 0)
      {
        return;
      }

      foreach (var (fieldId, mergedState) in mergedProperties)
      {
        var property = family.GetProperty(fieldId);
        var state = new SinglePropertyState(property, setterProvider, rangeValidValuesProvider);

        if (!mergedState.MergeWith(state))
        {
          mergedProperties.Remove(fieldId);
        }
      }
    }

    /// <summary>
    /// Keys are the data field ids of the family's properties; ToDictionary throws if two
    /// properties share a data field id.
    /// </summary>
    private static Dictionary<DataValueFieldId, PropertyMergedState> BuildFamilyInitialData(IReadOnlyFamily family, IConcurrentCustomPropertyInstanceValueSetterProvider setterProvider, IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
      => family.GetProperties().ToDictionary(p => p.FieldId.DataFieldId, p => new PropertyMergedState(new SinglePropertyState(p, setterProvider, rangeValidValuesProvider)));

    /// <summary>
    /// Walks the description's declared properties in order and skips the hidden ones. A property
    /// without a merged state, because it was removed during merging or never collected, is still
    /// shown using PropertyMergedState.Empty. Only properties that still have a merged state
    /// register a dependency on the contributing family ids. Rows from the additional properties
    /// builder are appended after the declared ones.
    /// </summary>
    private static FamilyDescriptionData BuildFamilyDescription(IFamilyDescription familyDescription,
                                                                MergedFamiliesData mergedFamilies,
                                                                CalculationFamilyDependenciesData familyDependencies,
                                                                IConcurrentAdditionalPropertiesBuilder additionalPropertiesBuilder,
                                                                IRepositoryReadConnection readConnection,
                                                                bool isReadOnlyPropertyPage)
    {
      var propertyDatas = new List<IPropertyDescriptionData>();
      var mergedPropertyStates = mergedFamilies.MergedProperties;

      foreach (var propertyDescription in familyDescription.Properties)
      {
        // Свойства, скрытые любым способом, не показываем
        if (propertyDescription.EditMode == PropertyEditMode.Hidden || IsHiddenWithOwnerFamily(propertyDescription, mergedFamilies.FamilyIds, readConnection))
        {
          continue;
        }

        if (mergedPropertyStates.TryGetValue(propertyDescription.PropertyId, out var mergedState))
        {
          familyDependencies.AddPropertyDependency(propertyDescription.PropertyId, mergedFamilies.FamilyIds);
        }
        else
        {
          mergedState = PropertyMergedState.Empty;
        }

        var propertyData = BuildPropertyDescriptionData(propertyDescription, mergedState, isReadOnlyPropertyPage);
        propertyDatas.Add(propertyData);
      }

      var additionalParameters = additionalPropertiesBuilder.BuildAdditionalProperties(familyDescription.FacadeId, mergedFamilies.FamilyIds, readConnection);
      propertyDatas.AddRange(additionalParameters);

      return new FamilyDescriptionData(familyDescription.FacadeId, propertyDatas, mergedFamilies.FamilyIds);
    }

    /// <summary>
    /// Returns true only when the property names an owner family type and, for every contributing
    /// family id, the product can be read by ModelId and contains a family of that type. A single
    /// family whose product is missing or lacks that type keeps the property visible.
    /// </summary>
    private static bool IsHiddenWithOwnerFamily(IPropertyDescription propertyDescription, List<FamilyId> familyIds, IRepositoryReadConnection readConnection)
    {
      var hiddenFamilyType = propertyDescription.HiddenWithOwnerFamilyType;
      if (hiddenFamilyType == null)
      {
        return false;
      }

      foreach (var familyId in familyIds)
      {
        //Свойство остается видимым в одном из объектов, где хотя бы одно из семейств не скрывает с собой называемое в свойстве
        if (!readConnection.TryGetProduct(familyId.ModelId, out var product) || !HasFamilyOfType(product, hiddenFamilyType))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Matches by assignability, so a family whose type derives from or implements the requested
    /// type also counts.
    /// </summary>
    private static bool HasFamilyOfType(IReadOnlyProduct product, System.Type familyType)
    {
      foreach (var family in product.Families)
      {
        if (familyType.IsAssignableFrom(family.FamilyDescription.FamilyType))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Each editing flag needs the merged state to report true, with null treated as false.
    /// Constant, formula and discard also need the matching flag in the description's EditMode.
    /// Discard is further refused when IsDefault is true, though a null IsDefault still allows it.
    /// A read-only page forces all five editing flags to false, while the value, IsUnlocked and
    /// evaluation data pass through unchanged.
    /// </summary>
    private static IPropertyDescriptionData BuildPropertyDescriptionData(IPropertyDescription propertyDescription, PropertyMergedState mergedState, bool readOnlyPropertyPage)
    {
      var isMetaDataEditable = mergedState.IsMetaDataEditable == true;
      var isConstantEditAllowed = mergedState.IsConstantEditAllowed == true && propertyDescription.EditMode.HasFlag(PropertyEditMode.EditableAsConstant);
      var isFormulaEditAllowed = mergedState.IsFormulaEditAllowed == true && propertyDescription.EditMode.HasFlag(PropertyEditMode.EditableAsFormula);
      var isDiscardAllowed = mergedState is { IsDiscardAllowed: true } && mergedState.IsDefault != true && propertyDescription.EditMode.HasFlag(PropertyEditMode.Discardable);
      var isUnlockEditable = mergedState.IsUnlockEditable == true;

      return new PropertyDescriptionData(
        propertyDescription.PropertyId,
        propertyDescription.Name,
        propertyDescription.CategoryName,
        propertyDescription.Clarification,
        mergedState.Value,
        propertyDescription.ValueType,
        mergedState.IsUnlocked,
        !readOnlyPropertyPage && isMetaDataEditable,
        !readOnlyPropertyPage && isConstantEditAllowed,
        !readOnlyPropertyPage && isFormulaEditAllowed,
        !readOnlyPropertyPage && isDiscardAllowed,
        !readOnlyPropertyPage && isUnlockEditable,
        propertyDescription.Watermark,
        mergedState.EvaluationState,
        mergedState.EvaluationDependencies,
        mergedState.RangeValidValues);
    }

    /// <summary>
    /// Per-description merge state. MergeFamily mutates the dictionary in place, and FamilyIds
    /// starts with the seeding family and gains one id per merged family.
    /// </summary>
    private sealed class MergedFamiliesData
    {
      public readonly Dictionary<DataValueFieldId, PropertyMergedState> MergedProperties;
      public readonly List<FamilyId> FamilyIds;

      public MergedFamiliesData(FamilyId firstFamilyId, Dictionary<DataValueFieldId, PropertyMergedState> mergedProperties)
      {
        ThrowIf.Argument.IsNull(mergedProperties, nameof(mergedProperties));

        MergedProperties = mergedProperties;
        FamilyIds = new List<FamilyId>() { firstFamilyId };
      }
    }
  }

  internal sealed record MergingResult(IReadOnlyList<FamilyDescriptionData> FamilyDescriptions,
                                       FullCalculationDependenciesData CalculationDependencies);

  /// <summary>
  /// Supplies the extra product id row for the IProductName family description. FacadeId is looked
  /// up once, at construction.
  /// </summary>
  [InstancePerRequest(typeof(IApplicationLifetimeTag))]
  internal sealed class ProductNameFamilyAdditionalPropertiesBuilder
    : IFamilyAdditionalPropertiesBuilder
  {
    public ProductNameFamilyAdditionalPropertiesBuilder(IConcurrentFamilyFacadeSchema familiesSchema)
    {
      ThrowIf.Argument.IsNull(familiesSchema, nameof(familiesSchema));

      FacadeId = familiesSchema.GetPredefinedFamilyDescription(typeof(IProductName)).FacadeId;
    }

    public FamilyFacadeId FacadeId { get; }

    /// <summary>
    /// Finds each family's owning instance composition and compares its product with the first one
    /// by model object id. An empty list or any failed lookup returns no row at all. Mismatching
    /// products still return the row, but with a null value. Example: families in products P, P, Q
    /// give one row with null, while P, P give P's repository object id as text.
    /// </summary>
    public IReadOnlyList<IPropertyDescriptionData> BuildAdditionalProperties(IReadOnlyList<FamilyId> familyIds, IRepositoryReadConnection readConnection)
    {
      ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
      ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));

      if (familyIds.Count == 0 || !readConnection.TryGetProductInstanceCompositionOwningFamily(familyIds[0], out var instanceComposition))
      {
        return Array.Empty<IPropertyDescriptionData>();
      }

      ProductId? productId = instanceComposition.GetProduct().Id;
      for (var i = 1; i < familyIds.Count; i++)
      {
        if (!readConnection.TryGetProductInstanceCompositionOwningFamily(familyIds[i], out instanceComposition))
        {
          return Array.Empty<IPropertyDescriptionData>();
        }

        // Only the first product is kept for comparison; later ones are compared against it, not
        // against each other in a chain.
        var productId2 = instanceComposition.GetProduct().Id;

        //Требуется показывать ID только объектов, состоящих из одного объекта-источника
        if (productId is { } id && id.EqualsByModelObjectId(productId2))
        {
          continue;
        }

        productId = null;
        break;
      }

      // The row is always read-only: all six flags are false, the evaluation state is Constant,
      // there are no dependencies, and the range holds an empty CustomEnumValue list.
      return new IPropertyDescriptionData[]
      {
        new PropertyDescriptionData(DataFieldId, Strings.ProductId, Strings.ProductName, Strings.UniqueProductId, productId?.RepositoryObjectId.Id.ToString(),
                                    typeof(string), false, false, false, false, false, false, default, PropertyEvaluationState.Constant, null, new RangeValues(Array.Empty<CustomEnumValue>(), false))
      };
    }

    /// <summary>
    /// Fixed field id for the synthetic row. It is shared by every instance and does not come from
    /// any family property.
    /// </summary>
    private static readonly DataValueFieldId DataFieldId = new DataValueFieldId("ProductId");
  }
}
