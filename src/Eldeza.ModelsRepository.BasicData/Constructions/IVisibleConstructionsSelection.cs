using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство выборки видимых конструкций.
    /// </summary>
    [PredefinedFamily("{42863C49-E896-48F7-A559-FB6D8AC87195}", "VisibleConstructionsSelection")]
    [FacadeComparer(typeof(VisibleConstructionsSelectionEqualityComparer))]
    public interface IVisibleConstructionsSelection : ISingleFamilyFacade, IViewDocumentFilter, IViewDocumentFamily
    {
        /// <summary>
        /// Идентификаторы скрытых конструкций.
        /// </summary>
        [FamilyProperty(nameof(HiddenConstructionIds), "VisibleConstructions", "Construction", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        IReadOnlyList<InstanceId> HiddenConstructionIds { get; }
    }
}
