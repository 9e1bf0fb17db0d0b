/*
 * Declares the LevelSelection family for view documents, which holds one level InstanceId under
 * the same StoreyId and CurrentLevel attribute names that IProductCurrentLevel uses.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Levels
{
    /// <summary>
    /// Unlike the product variant, this family declares no access limit and is not a product
    /// filter.
    /// </summary>
    [PredefinedFamily("{A5198A1D-1C6F-4E7D-A973-6BD92DA065DA}", "LevelSelection")]
    [FacadeComparer(typeof(ViewCurrentLevelEqualityComparer))]
    public interface IViewCurrentLevel : ISingleFamilyFacade, IViewDocumentFamily
    {
        /// <summary>
        /// Id уровня.
        /// </summary>
        [FamilyProperty("StoreyId", "CurrentLevel", "Level", PropertyEditMode.Editable, lockState: LockState.AlwaysLock)]
        [ReferencedObjectId(ReferencedObjectType.Product)]
        InstanceId LevelId { get; }
    }
}
