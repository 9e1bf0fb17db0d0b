using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Семейство регистрационной таблицы.
    /// </summary>
    public interface IDocumentationRegister : IPlacedTable, ISpaceDrawable, IViewDocumentFamily
    {
        /// <summary>
        /// Идентификатор набора документации.
        /// </summary>
        [FamilyProperty(nameof(DocumentationSetId), "DocumentationSet", "DocumentationRegister", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        RepositoryObjectId DocumentationSetId { get; }
    }
}
