/*
 * Declares the SpecificationProject family, which holds an inclusion flag for specifications and
 * an optional comment, both in the Specification group with AlwaysLock.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Specification
{
    /// <summary>
    /// Appending is limited by NotAppendable, and comparison goes through
    /// SpecificationProjectEqualityComparer.
    /// </summary>
    [PredefinedFamily("{92B6380B-848A-43C2-847B-C953A8285FCB}", "SpecificationProject")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(SpecificationProjectEqualityComparer))]
    public interface ISpecificationProject : ISingleFamilyFacade
    {
        [FamilyProperty("IncludeInSpecification", "IncludeInSpecification", "Specification", PropertyEditMode.Editable, null, LockState.AlwaysLock)]
        bool IncludeInSpecification { get; }

        [FamilyProperty("Comment", "Comment", "Specification", PropertyEditMode.Editable, null, LockState.AlwaysLock)]
        string? Comment { get; }
    }
}
