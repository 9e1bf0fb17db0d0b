/*
 * Writes a joint-element selection profile into a product's families, creating or updating one
 * family for each matcher, selection rule, master-product condition, product filter, connection
 * filter and property filter. Update checks its arguments, refreshes the profile's name and
 * catalog, then opens one ProfileFamilyProviders set that serves the whole walk and is disposed at
 * its end. The walk goes depth first: each level gets or adds its family by the data element's own
 * Id, records its parent family's Id as the owning id, and then descends into its children. No
 * step here removes families whose Ids are absent from the new data.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils;
using Prisarix.Common.Guard;

using Prisarix.Scaffolding;

namespace Eldeza.JointElementsSelectionProfile 
{
  /// <summary>
  /// The class has no fields, so all state for one call lives in the providers created inside
  /// Update.
  /// </summary>
  [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
  internal sealed class ConcurrentJointElementsSelectionProfileUpdater : IConcurrentJointElementsSelectionProfileUpdater
  {
    /// <summary>
    /// Both arguments are checked before any family is touched, so a null argument throws without
    /// writing anything.
    /// </summary>
    public void Update(IProduct profileProduct, JointElementsSelectionProfileData newProfileData)
    {
      Guard.ThrowIf.Argument.IsNull(profileProduct, nameof(profileProduct));
      Guard.ThrowIf.Argument.IsNull(newProfileData, nameof(newProfileData));

      // Name and catalog are written before the providers are opened, so they stay applied even if
      // a later matcher update throws.
      UpdateProfileDescription(profileProduct, newProfileData);

      // The using block disposes every provider even when a matcher update throws part way;
      // families written before the throw keep their new values.
      using(var familyProviders = new ProfileFamilyProviders(profileProduct))
      {
        // Each entry pairs a joint element type with its matcher; the type is stored on that
        // matcher's family.
        foreach(var (jointElementMatcherType, jointElementMatcher) in newProfileData.JointElementMatchers)
          UpdateMatcher(familyProviders, jointElementMatcherType, jointElementMatcher);
      }    
    }


    private static void UpdateProfileDescription(IProduct profileProduct, JointElementsSelectionProfileData newProfileData)
    {
      profileProduct.GetOrAddFamily<IProductName>().UpdatePropertyIfNeed(name => name.Name, newProfileData.Name);
      profileProduct.GetOrAddFamily<IProductCategorization>().UpdatePropertyIfNeed(categorization => categorization.Catalog, newProfileData.Catalog);
    }


    private static void UpdateMatcher(ProfileFamilyProviders familyProviders, SelectionProfileJointElementType jointElementType, JointElementMatcher jointElementMatcher)
    {
      // The family is looked up by the matcher's own Id, so applying the same data twice reuses
      // that family.
      var matcherFamilyInfo = familyProviders.Matchers.GetOrAddFamily(jointElementMatcher.Id);
      matcherFamilyInfo.UpdatePropertyIfNeed(matcher => matcher.JointElementType, jointElementType);

      // A rule's serial number is its index in OrderedSelectionRules, so rules [A, B, C] get 0, 1
      // and 2. An empty list leaves only the matcher family written.
      for(var serialNumberInProductMatcher = 0; serialNumberInProductMatcher < jointElementMatcher.OrderedSelectionRules.Count; serialNumberInProductMatcher++)
      {
        UpdateSelectionRule(
          familyProviders,
          matcherFamilyInfo.Id,
          serialNumberInProductMatcher,
          jointElementMatcher.OrderedSelectionRules[serialNumberInProductMatcher]);
      }
    }


    private static void UpdateSelectionRule(ProfileFamilyProviders familyProviders, FamilyId matcherFamilyId, int serialNumberInProductMatcher, JointElementSelectionRule selectionRule)
    {
      var masterProductId = selectionRule.MasterProductId;
      // The rule family's Id, not the data Id, becomes the owning id for the conditions and
      // filters below.
      var ruleFamilyInfo = familyProviders.SelectionRules.GetOrAddFamily(selectionRule.Id);
      ruleFamilyInfo.UpdatePropertyIfNeed(facade => facade.OwningProductMatcherId, matcherFamilyId);
      ruleFamilyInfo.UpdatePropertyIfNeed(rule => rule.SerialNumberInProductMatcher, serialNumberInProductMatcher);
      ruleFamilyInfo.UpdatePropertyIfNeed(rule => rule.MasterProductId, masterProductId);

      foreach(var condition in selectionRule.MasterProductMatchingConditions)
        UpdateMasterProductMatchingCondition(familyProviders, ruleFamilyInfo.Id, condition);

      foreach(var productFilter in selectionRule.ProductFilters)
        UpdateProductFilter(familyProviders, ruleFamilyInfo.Id, productFilter);
    }


    private static void UpdateMasterProductMatchingCondition(ProfileFamilyProviders familyProviders, FamilyId ruleFamilyId, JointElementMasterProductMatchingCondition condition)
    {
      // FamilyFieldId splits into the facade id and the property id that are stored separately
      // below.
      var (familyFacadeIdToSelect, propertyIdToSelect) = condition.FamilyFieldId;

      var familyInfo = familyProviders.MasterProductMatchingFilters.GetOrAddFamily(condition.Id);
      familyInfo.UpdatePropertyIfNeed(filter => filter.OwningSelectionRuleId, ruleFamilyId);
      familyInfo.UpdatePropertyIfNeed(filter => filter.FamilyFacadeIdToMatch, familyFacadeIdToSelect);
      familyInfo.UpdatePropertyIfNeed(filter => filter.PropertyIdToMatch, propertyIdToSelect);
      // Operator is an enum, so it goes through the enum variant of the update call.
      familyInfo.UpdateEnumPropertyIfNeed(filter => filter.ComparisonOperator, condition.Operator);
    }


    private static void UpdateProductFilter(ProfileFamilyProviders familyProviders, FamilyId ruleFamilyId, JointElementProductFilter productFilter)
    {
      // Each product filter is tied back to its rule before its connection filters are written.
      var filteFamilyInfo = familyProviders.ProductFilters.GetOrAddFamily(productFilter.Id);
      filteFamilyInfo.UpdatePropertyIfNeed(filter => filter.OwningSelectionRuleId, ruleFamilyId);

      foreach(var connectionFilter in productFilter.ConnectionFilters)
      {
        UpdateConnectionFilter(familyProviders, filteFamilyInfo.Id, connectionFilter);
      }
    }


    private static void UpdateConnectionFilter(ProfileFamilyProviders familyProviders, FamilyId productFilterFamilyId, JointElementConnectionFilter connectionFilter)
    {
      var connectionPointTagToFilter = connectionFilter.ConnectionPointTag;

      // The connection point tag is an enum and is written with the enum variant, unlike the
      // owning id.
      var filterFamilyInfo = familyProviders.ConnectionFilters.GetOrAddFamily(connectionFilter.Id);
      filterFamilyInfo.UpdatePropertyIfNeed(filter => filter.OwningProductFilterId, productFilterFamilyId);
      filterFamilyInfo.UpdateEnumPropertyIfNeed(filter => filter.ConnectionPointTag, connectionPointTagToFilter);

      foreach(var propertyFilter in connectionFilter.PropertyFilters)
      {        
        UpdateFamilyPropertyFilter(familyProviders, filterFamilyInfo.Id, propertyFilter);
      }
    }


    private static void UpdateFamilyPropertyFilter(ProfileFamilyProviders familyProviders, FamilyId connectionFilterFamilyId, JointElementFamilyPropertyFilter propertyFilter)
    {
      // The facade id and property id here name the field that the filter tests, stored as two
      // properties.
      var (familyFacadeId, propertyId) = propertyFilter.FamilyFieldId;
      var propertyFilterConditionType = propertyFilter.Condition;

      var filterFamilyInfo = familyProviders.FamilyPropertyFilters.GetOrAddFamily(propertyFilter.Id);
      filterFamilyInfo.UpdatePropertyIfNeed(filter => filter.OwningFilterId, connectionFilterFamilyId);
      filterFamilyInfo.UpdatePropertyIfNeed(filter => filter.FamilyFacadeId, familyFacadeId);
      filterFamilyInfo.UpdatePropertyIfNeed(filter => filter.PropertyId, propertyId);
      // The condition is written with the plain update call, not the enum variant used for the
      // operator and the tag.
      filterFamilyInfo.UpdatePropertyIfNeed(filter => filter.PropertyFilterCondition, propertyFilterConditionType);
    }


    /// <summary>
    /// Groups one provider per child family kind, all bound to the same profile product, so a
    /// single dispose releases them together.
    /// </summary>
    private sealed class ProfileFamilyProviders : Disposable
    {
      public ProfileFamilyProviders(IProduct profile)
      {
        Guard.ThrowIf.Argument.IsNull(profile, nameof(profile));

        // Each lambda turns the raw id passed to it into the typed id for its kind; the argument
        // is passed with in.
        Matchers = new(profile, id => new JointElementMatcherId(in id));
        SelectionRules = new(profile, id => new JointElementSelectionRuleId(in id));
        MasterProductMatchingFilters = new(profile, family => new JointElementMasterProductMatchingConditionId(in family));
        ProductFilters = new(profile, id => new JointElementProductFilterId(in id));
        ConnectionFilters = new(profile, id => new JointElementConnectionFilterId(in id));
        FamilyPropertyFilters = new(profile, id => new JointElementFamilyPropertyFilterId(in id));
      }


      public MultipleFamiliesProvider<IJointElementProductMatcher, JointElementMatcherId> Matchers { get; }

      public MultipleFamiliesProvider<IJointElementSelectionRule, JointElementSelectionRuleId> SelectionRules { get; }

      public MultipleFamiliesProvider<IJointElementMasterProductMatchingFilter, JointElementMasterProductMatchingConditionId> MasterProductMatchingFilters { get; }

      public MultipleFamiliesProvider<IJointElementProductFilter, JointElementProductFilterId> ProductFilters { get; }

      public MultipleFamiliesProvider<IJointElementConnectionFilter, JointElementConnectionFilterId> ConnectionFilters { get; }

      public MultipleFamiliesProvider<IJointElementFamilyPropertyFilter, JointElementFamilyPropertyFilterId> FamilyPropertyFilters { get; }


      /// <summary>
      /// Disposes all six providers one after another.
      /// </summary>
      protected override void FreeManagedResources()
      {
        Matchers.Dispose();
        SelectionRules.Dispose();
        MasterProductMatchingFilters.Dispose();
        ProductFilters.Dispose();
        ConnectionFilters.Dispose();
        FamilyPropertyFilters.Dispose();
      }
    }
  }
}
