/*
 * Declares the TableViewColumn family, which describes one table-view column by its width, display
 * mode and position index, all editable with LockDefault in the TableViewColumn group.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// This facade derives from IMultipleFamilyFacade and IPredefinedFamilyFacade, not
    /// ISingleFamilyFacade like the other predefined families here, and, like the current profile
    /// family, its identifier string has no braces; Index is a plain int with no range given in
    /// this code.
    /// </summary>
    [PredefinedFamily("F0A69B92-5ED1-41AA-AD3B-675ADCDB9E70", "TableViewColumn")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(TableViewColumnEqualityComparer))]
    public interface ITableViewColumnInfo : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        /// <summary>
        /// Ширина колонки. Для отображения в курсах.
        /// </summary>
        [FamilyProperty("ColumnWidth", "ColumnWidth", "TableViewColumn", PropertyEditMode.Editable, null, LockState.LockDefault)]
        PositiveScalar ColumnWidth { get; }

        /// <summary>
        /// Режим отображения колонки в табличном представлении <see cref="ColumnDisplayMode"/>.
        /// </summary>
        [FamilyProperty("DisplayMode", "DisplayMode", "TableViewColumn", PropertyEditMode.Editable, null, LockState.LockDefault)]
        ColumnDisplayMode DisplayMode { get; }

        /// <summary>
        /// Индекс колонки в табличном представлении.
        /// </summary>
        [FamilyProperty("Index", "Index", "TableViewColumn", PropertyEditMode.Editable, null, LockState.LockDefault)]
        int Index { get; }
    }
}
