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

        /// <summary>
        /// The height the register's first page may take; zero keeps the register on one page.
        /// </summary>
        [FamilyProperty("DocumentationRegisterFirstPageMaxHeight", "FirstPageMaxHeight", "DocumentationRegister", PropertyEditMode.Editable)]
        Distance FirstPageMaxHeight { get; }

        /// <summary>
        /// The height each of the register's other pages may take.
        /// </summary>
        [FamilyProperty("DocumentationRegisterOtherPagesMaxHeight", "OtherPagesMaxHeight", "DocumentationRegister", PropertyEditMode.Editable)]
        Distance OtherPagesMaxHeight { get; }

        /// <summary>
        /// Where the register's next page goes.
        /// </summary>
        [FamilyProperty("DocumentationRegisterPagesFlow", "PagesFlow", "DocumentationRegister", PropertyEditMode.Editable)]
        TablePagesFlow PagesFlow { get; }

        /// <summary>
        /// The gap between the register's pages.
        /// </summary>
        [FamilyProperty("DocumentationRegisterPagesGap", "PagesGap", "DocumentationRegister", PropertyEditMode.Editable)]
        Distance PagesGap { get; }
    }
}
