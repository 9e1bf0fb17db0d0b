/*
 * Declares the facade for the CurrentBuilding family, which holds a reference to a building and
 * takes part in product filtering through IProductFilter. The limited-access attribute marks the
 * family NotAppendable. CurrentBuildingSelectionEqualityComparer decides whether two facades are
 * equal.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using static Eldeza.ModelsRepository.PredefinedFamilies.ReferencedObjectType;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;

namespace Eldeza.ModelsRepository.BasicData.Building
{
    /// <summary>
    /// Interface for working with the <c>CurrentBuilding</c> family
    /// </summary>
    [PredefinedFamily("{7F599D23-A14E-46CD-8532-F8AD2E129D94}", "CurrentBuilding")]
    [FamilyWithLimitedAccess(NotAppendable)]
    [FacadeComparer(typeof(CurrentBuildingSelectionEqualityComparer))]
    public interface ICurrentBuildingSelection : ISingleFamilyFacade, IProductFilter
    {
        /// <summary>
        /// The value is an InstanceId marked as referring to a Product object, so it stores the
        /// identity of a product, not its name. Unlike the building name in IBuilding, its lock
        /// state is AlwaysLock.
        /// </summary>
        [ReferencedObjectId(ReferencedObjectType.Product)]
        [FamilyProperty(
            nameof(BuildingId),
            nameof(FamilyElementPresentationTexts.CurrentBuilding),
            nameof(Building),
            editMode: Editable,
            lockState: LockState.AlwaysLock
        )]
        public InstanceId BuildingId { get; }
    }
}
