/*
 * Declares the SpecificationType family for view documents, which stores the SpecificationType
 * that applies to the view.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Specification
{
    [PredefinedFamily("{136FC98A-4284-4C87-BED4-0657A60AB966}", "SpecificationType")]
    [FacadeComparer(typeof(SpecificationTypeEqualityComparer))]
    public interface ISpecificationType : IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// As in the order family, the edit mode is the zero value default(PropertyEditMode), but
        /// here the lock state is AlwaysLock.
        /// </summary>
        [FamilyProperty("SpecificationType", "SpecificationType", "ViewParameters", default(PropertyEditMode), null, LockState.AlwaysLock)]
        SpecificationType Type { get; }
    }
}
