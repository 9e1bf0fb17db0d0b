/*
 * Binds a product instance to a user-defined layer named by a plain string. Comparisons go through
 * ProductInstanceUserDefinedLayerEqualityComparer, and the type is declared NotAppendable.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate
{
    using FacadeComparers;

    /// <summary>
    /// Привязка экземпляра изделия к пользовательскому слою
    /// </summary>
    [PredefinedFamily("A7D0D6AB-D80E-4284-B874-60C6C05E2BEB", "ProductInstanceUserDefinedLayer")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable), FacadeComparer(typeof(ProductInstanceUserDefinedLayerEqualityComparer))]
    public interface IProductInstanceUserDefinedLayer : IViewDocumentFamily, IMultipleFamilyFacade
    {
        /// <summary>
        /// Serialized as InstanceId rather than as its own ProductInstanceId type; hidden and
        /// always locked.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ProductInstanceId), nameof(ProductInstanceId), "ViewParameters", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        ProductInstanceId ProductInstanceId { get; }

        /// <summary>
        /// Carries the same Hidden and AlwaysLock settings and the same ViewParameters argument as
        /// the instance identifier.
        /// </summary>
        [FamilyProperty(nameof(LayerName), nameof(LayerName), "ViewParameters", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        string LayerName { get; }
    }
}
