using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using DefaultValueResources = Eldeza.ModelsRepository.BasicData.Resources.DefaultValueStrings;
using Localization = Eldeza.ModelsRepository.BasicData.Resources.PropertyDescriptionsStrings;
using static Eldeza.ModelsRepository.PredefinedFamilies.FamilyAccessibility;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;
using static Eldeza.ModelsRepository.PredefinedFamilies.LockState;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Interface for working with the <c>DocumentationSetCounters</c> family
    /// </summary>
    [PredefinedFamily("{04EF2F3A-ED10-4366-854B-9A45B01E6115}", nameof(DocumentationSetCounters))]
    [FamilyWithLimitedAccess(Independent)]
    [FacadeComparer(typeof(DocumentationSetCountersEqualityComparer))]
    public interface IDocumentationSetCounters : ISingleFamilyFacade
    {
        /// <summary>
        /// The number of the last sheet of documentation set
        /// </summary>
        [FamilyProperty(
            name: nameof(SheetCount),
            property: nameof(FamilyElementPresentationTexts.SheetCount),
            family: nameof(DocumentationSetCounters),
            editMode: TitleReadOnly | ValueReadOnlyOutOfTransaction,
            lockState: LockState.LockDefault
        )]
        int SheetCount { get; }

        /// <summary>
        /// Serialized collection of automatically generated numbers for contained documentation sheets, keyed by IDs of contained auto-numbering entities
        /// </summary>
        [FamilyProperty(
            name: nameof(AutoNumbers),
            property: nameof(FamilyElementPresentationTexts.DocumentationSetAutoNumbers),
            family: nameof(DocumentationSetCounters),
            editMode: Editable,
            lockState: LockState.LockDefault
        )]
        IReadOnlyDictionary<InstanceId, string> AutoNumbers {
            // Each key is the InstanceId of an auto-numbering entity, matching AutoNumberKey on
            // numbered sheets, and the value is the generated number text. A dictionary holds at
            // most one number per key, so a duplicate key cannot carry two numbers. Sheets without
            // an entry have no generated number here, and the manually set number stored alongside
            // is kept in ManualNumber, not in this collection. Unlike SheetCount, which is
            // read-only outside a transaction, this property is plainly Editable.
            get;
        }
    }
}
