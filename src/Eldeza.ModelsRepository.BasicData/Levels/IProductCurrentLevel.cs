/*
 * Declares the CurrentLevel family for products, a single-family facade that also serves as a
 * product filter and stores one level InstanceId.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Levels
{
    /// <summary>
    /// LevelId is tagged as referring to a Product-type object, and IViewCurrentLevel declares a
    /// matching StoreyId property for view documents.
    /// </summary>
    [PredefinedFamily("{4808982D-5854-4C4D-9A67-F837C66A8D11}", "CurrentLevel")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(ProductCurrentLevelEqualityComparer))]
    public interface IProductCurrentLevel : ISingleFamilyFacade, IProductFilter
    {
        /// <summary>
        /// Id уровня.
        /// </summary>
        [FamilyProperty("StoreyId", "CurrentLevel", "Level", PropertyEditMode.Editable, lockState: LockState.AlwaysLock)]
        [ReferencedObjectId(ReferencedObjectType.Product)]
        InstanceId LevelId { get; }
    }
}
