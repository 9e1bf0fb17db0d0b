/*
 * Marks a single product instance as excluded from applying a view template, storing only that
 * instance's identifier as a view-document family.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Исключение экземпляра изделия из применения шаблона вида
    /// </summary>
    public interface IProductInstanceExcludeFromApplyingFamilyByViewTemplate : IViewDocumentFamily
    {
        /// <summary>
        /// Stored as an InstanceId; marked Hidden and always locked.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ProductInstanceId), nameof(ProductInstanceId), "ViewParameters", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        ProductInstanceId ProductInstanceId { get; }
    }
}
