using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ObjectsClassification;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным о свойств фильтрации в графических представлениях виде документа.
    /// </summary>
    [PredefinedFamily("{AAE4389E-5EB4-491c-8566-F4924BDB33A0}", "ClassififcationFilters")]
    [FacadeComparer(typeof(ProductViewFiltersEqualityComparer))]
    public interface IProductViewFilters:
        IViewDocumentFilter,
        IViewDocumentFamily,
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает список классификаций исключенных для фильтрации
        /// </summary>
        [FamilyProperty
        (
            "ExcludedClassifications", 
            "IncludedClassifications", 
            "ViewParameters", 
            PropertyEditMode.ReadOnly, 
            null, 
            LockState.AlwaysLock)
        ]
        IReadOnlyList<Classification> ExcludedClassifications { get; }

        /// <summary>
        /// Получает список дисциплин исключеннных дли фильтрации
        /// </summary>
        [FamilyProperty
        (
            "ExcludedDisciplines", 
            "IncludedDisciplines", 
            "ViewParameters", 
            PropertyEditMode.ReadOnly, 
            null, 
            LockState.AlwaysLock
        )]
        IReadOnlyList<Discipline> ExcludedDisciplines { get; }
    }
}
