/*
 * Describes a table-view profile, which extends ITemplateProduct rather than the multiple-family
 * facade used by the other table-view records. It holds profile-level settings: a global counter
 * start value, a content-control group id with filtering and duplication switches, and a flag for
 * hiding empty columns in the editor. It also holds FilePath values for Word and Dwg export
 * templates and for title, first and subsequent page templates. Every property is marked
 * PropertyEditMode.Hidden.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// Of the families declared here, only this one carries NecessarilyFamily, and its family name
    /// is passed as a string literal rather than a FamilyNames constant.
    /// </summary>
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [NecessarilyFamily]
    [FacadeComparer(typeof(TableViewProfileEqualityComparer))]
    [PredefinedFamily("ACB7CBB8-842B-402B-B9E7-5A9208D8C0AC", "TableViewProfile")]
    public interface ITableViewProfile : ITemplateProduct
    {
        /// <summary>
        /// GlobalCounterInitialValue is an int filed under the GlobalCounter category, separate
        /// from the per-group Counter settings declared in ITableViewGroup.
        /// </summary>
        [FamilyProperty(nameof(GlobalCounterInitialValue), nameof(Resources.Strings.GlobalCounterInitialValue), categoryName: FamilyNames.GlobalCounter, PropertyEditMode.Hidden)]
        int GlobalCounterInitialValue { get; }

        /// <summary>
        /// ContentControlGroup is an InstanceId, the same id type ITableViewGroup uses for
        /// ParentGroupId. It shares the TableViewContentControl category with the two switches
        /// below.
        /// </summary>
        [FamilyProperty(nameof(ContentControlGroup), nameof(Resources.Strings.TableViewContentControlGroup), categoryName: "TableViewContentControl", PropertyEditMode.Hidden)]
        InstanceId ContentControlGroup { get; }

        [FamilyProperty(nameof(ControlElementsFiltering), nameof(Resources.Strings.ControlElementsFiltering), categoryName: "TableViewContentControl", PropertyEditMode.Hidden)]
        bool ControlElementsFiltering { get; }

        [FamilyProperty(nameof(ControlElementsDuplication), nameof(Resources.Strings.ControlElementsDuplication), categoryName: "TableViewContentControl", PropertyEditMode.Hidden)]
        bool ControlElementsDuplication { get; }

        /// <summary>
        /// Определяет, нужно ли скрывать пустые столбцы при открытии окна Editor'а
        /// </summary>
        [FamilyProperty(nameof(HideEmptyColumnsInEditor), nameof(Resources.Strings.HideEmptyColumnsInEditor), categoryName: FamilyNames.ColumnsProperties, PropertyEditMode.Hidden)]
        bool HideEmptyColumnsInEditor { get; }

        /// <summary>
        /// Путь к шаблону для экспорта в Word
        /// </summary>
        [FamilyProperty(nameof(ExportToWordTemplate), nameof(Resources.Strings.ExportToWordTemplate), categoryName: "ExportToWord", PropertyEditMode.Hidden)]
        FilePath ExportToWordTemplate { get; }

        /// <summary>
        /// Путь к шаблону для экспорта в Dwg
        /// </summary>
        [FamilyProperty(nameof(ExportToDwgTemplate), nameof(Resources.Strings.ExportToDwgTemplate), categoryName: "ExportToDwg", PropertyEditMode.Hidden)]
        FilePath ExportToDwgTemplate { get; }

        /// <summary>
        /// Путь к шаблону титульного листа
        /// </summary>
        [FamilyProperty(nameof(TitlePageTemplate), nameof(Resources.Strings.TitlePageTemplate), categoryName: "ExportToDwg", PropertyEditMode.Hidden)]
        FilePath TitlePageTemplate { get; }

        /// <summary>
        /// Путь к шаблону первого листа
        /// </summary>
        [FamilyProperty(nameof(FirstPageTemplate), nameof(Resources.Strings.FirstPageTemplate), categoryName: "ExportToDwg", PropertyEditMode.Hidden)]
        FilePath FirstPageTemplate { get; }

        /// <summary>
        /// Путь к шаблону последующих листа
        /// </summary>
        [FamilyProperty(nameof(SubsequentPagesTemplate), nameof(Resources.Strings.SubsequentPagesTemplate), categoryName: "ExportToDwg", PropertyEditMode.Hidden)]
        FilePath SubsequentPagesTemplate { get; }
    }
}
