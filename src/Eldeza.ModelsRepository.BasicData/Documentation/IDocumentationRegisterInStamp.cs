using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
    /// <summary>
    /// Таблица в штампе.
    /// </summary>
    public interface IDocumentationRegisterInStamp : ITableInStamp, IViewDocumentFamily
    {
        /// <summary>
        /// Идентификатор набора документации.
        /// </summary>
        [FamilyProperty("TableInStampDocumentationSetId", "DocumentationSet", "TableInStamp", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        RepositoryObjectId DocumentationSetId { get; }
    }
}
