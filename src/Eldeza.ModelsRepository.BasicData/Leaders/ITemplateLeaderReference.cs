/*
 * Links a template leader, held as a family identifier, to a product instance. The family access
 * is Hidden, and both properties are hidden and always locked, so the family holds just these two
 * identifiers.
 */
using System.Text.Json.Serialization;

namespace Eldeza.ModelsRepository.BasicData.Leaders
{
    using BasicData.Leaders.Enums;
    using Eldeza.CommonValueObjects;
    using ModelsRepository.PredefinedFamilies;
    using ModelsRepository.PredefinedFamilies.Enums;
    using DataProvider;
    using BasicData.FacadeComparers;

    /// <summary>
    /// Привязка условного обозначения по шаблону к экземпляру изделия
    /// </summary>
    [PredefinedFamily("{7ED75F9A-C345-488C-98D1-A6D38FC5C926}", "LeaderByTemplate")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(TemplateLeaderReferenceEqualityComparer))]
    public interface ITemplateLeaderReference : IViewDocumentFamily
    {
        /// <summary>
        /// Typed as FamilyId but serialized as RepositoryObjectId, under the key LeaderId.
        /// </summary>
        [PropertySerializedType(typeof(RepositoryObjectId))]
        [FamilyProperty(nameof(TemplateLeaderId), "LeaderId", "Leader", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        FamilyId TemplateLeaderId { get; }

        /// <summary>
        /// Serialized as InstanceId, like the product instance identifiers in the view template
        /// families.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ProductInstanceId), nameof(ProductInstanceId), "Leader", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        ProductInstanceId ProductInstanceId { get; }
    }
}
