using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// Read-only family for a table view column: which fields feed it, how cell values are joined,
    /// masked, summed and sorted. Equality goes through TableViewColumnReflectionEqualityComparer.
    /// </summary>
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(TableViewColumnReflectionEqualityComparer))]
    [PredefinedFamily("BCE553F3-3D2A-45AF-B569-A6FD72BF731D", FamilyNames.TableViewColumnReflection)]
    public interface ITableViewColumnReflection : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        /// <summary>
        /// Hidden link to the row group that owns this column.
        /// </summary>
        [FamilyProperty(nameof(GroupId), nameof(Resources.Strings.GroupId), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Hidden)]
        InstanceId GroupId { get; }

        /// <summary>
        /// Hidden column identifier, stored alongside GroupId.
        /// </summary>
        [FamilyProperty(nameof(ColumnId), nameof(Resources.Strings.ColumnId), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Hidden)]
        InstanceId ColumnId { get; }

        /// <summary>
        /// Тип связи между ячейками
        /// </summary>
        [FamilyProperty(nameof(JoinType), nameof(Resources.Strings.JoinType), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        JoinType JoinType { get; }

        /// <summary>
        /// Тип сортировки объектов
        /// </summary>
        [FamilyProperty(nameof(SortingType), nameof(Resources.Strings.Sorting), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        SortingType SortingType { get; }

        /// <summary>
        /// Маска/формат вывода значения
        /// </summary>
        [FamilyProperty(nameof(Mask), nameof(Resources.Strings.Mask), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        string Mask { get; }

        /// <summary>
        /// Значение, выводимое в столбец, если соответствующего 
        /// значения в объекте нет
        /// </summary>
        [FamilyProperty(nameof(DefaultValueForAbsentProperties), nameof(Resources.Strings.DefaultValueForAbsentProperties), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        string DefaultValueForAbsentProperties { get; }

        /// <summary>
        /// Расчетные поля, на основе которых
        /// сформируется столбец
        /// </summary>
        [FamilyProperty(nameof(FamilyFieldIdentifiers), nameof(Resources.Strings.FamilyFieldIdentifiers), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        IReadOnlyList<FamilyFieldIdInHierarchy> FamilyFieldIdentifiers { get; }

        /// <summary>
        /// Меппинг на данные семейств
        /// </summary>
        [FamilyProperty(nameof(NestedFamilyFieldIdentifiers), nameof(Resources.Strings.NestedFamilyFieldIdentifiers), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        IReadOnlyList<NestedFamilyFieldIdInHierarchy> NestedFamilyFieldIdentifiers { get; }

        /// <summary>
        /// Идентификаторы счетчиков, которые учитываются в рамках данной колонки
        /// </summary>
        [FamilyProperty(nameof(CounterIdentifiers), nameof(Resources.Strings.CounterIdentifiers), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        IReadOnlyList<InstanceId> CounterIdentifiers { get; }

        /// <summary>
        /// Тип объединения нескольких значений в строке (для наборов полей и таблиц)
        /// </summary>
        [FamilyProperty(nameof(SummationKind), nameof(Resources.Strings.SummationKind), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        SummationKind SummationKind { get; }

        /// <summary>
        /// Разделитель значений в строке (для наборов полей и таблиц)
        /// </summary>
        [FamilyProperty(nameof(Separator), nameof(Resources.Strings.Separator), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        string Separator { get; }

        /// <summary>
        /// Маска/формат вывода значения после суммирования 
        /// </summary>
        [FamilyProperty(nameof(PostSummationMask), nameof(Resources.Strings.PostsummationMask), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        string PostSummationMask { get; }

        /// <summary>
        /// Счетчики для определения сумм после суммирования колонки
        /// </summary>
        [FamilyProperty(nameof(PostSummationCounterIdentifiers), nameof(Resources.Strings.CounterIdentifiers),
            categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        IReadOnlyList<InstanceId> PostSummationCounterIdentifiers { get; }

        /// <summary>
        /// Приоритет сортировки колонки
        /// </summary>
        [FamilyProperty(nameof(SortingPriority), nameof(Resources.Strings.ColumnSortingPriority),
            categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        int SortingPriority { get; }
    }
}
