/*
 * Declares how the profile editor's tree gets its items, each made under a given parent item.
 * Optional arguments carry the settings a fresh item starts with.
 */
using System.Drawing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Makes the items of the table view profile editor's tree; an id left out is a new one.
/// </summary>
internal interface IConcurrentTableViewItemsFactory
{
    /// <summary>
    /// Raised for each column item made.
    /// </summary>
    event ColumnItemAddedEventHandler ColumnAdded;

    /// <summary>
    /// Columns hang under a shape item. The display mode defaults to showing the column in both the
    /// table view and the document.
    /// </summary>
    TableViewColumnTreeItem CreateColumnItem(
        TableShapeTreeItem parent,
        string name = null,
        InstanceId? id = null,
        PositiveScalar? width = null,
        ColumnDisplayMode displayMode = ColumnDisplayMode.DisplayInTableViewAndDocument);

    /// <summary>
    /// Defaults are grouping up, a counter starting at 1 and no empty rows before or after
    /// sub-groups. The columns order may be left null.
    /// </summary>
    TableViewConsiderableGroupTreeItem CreateGroupItem(
        ITableViewTreeItem parent,
        string name = null,
        InstanceId? id = null,
        bool groupUp = true,
        InitialValueSettingMethod initialValueSettingMethod = default,
        int initialCounterValue = 1,
        uint numberOfEmptyRowsBeforeSubGroups = 0,
        uint numberOfEmptyRowsAfterSubGroups = 0,
        ConstantList<InstanceId>? columnsOrder = null);

    /// <summary>
    /// Takes the same settings as a considerable group but no name. Its parent must be the table
    /// structure item.
    /// </summary>
    TableViewContentControlGroupTreeItem CreateContentControlGroupItem(
        TableStructureTreeItem parent,
        InstanceId? id = null,
        bool groupUp = true,
        InitialValueSettingMethod initialValueSettingMethod = default,
        int initialCounterValue = 1,
        uint numberOfEmptyRowsBeforeSubGroups = 0,
        uint numberOfEmptyRowsAfterSubGroups = 0,
        ConstantList<InstanceId>? columnsOrder = null);

    TableViewFilterTreeItem CreateFilterItem(ITableViewTreeItem parent, InstanceId? id = null, string name = null);

    /// <summary>
    /// The name, icon, reflected column's id and parent group reflection are required. The mask,
    /// default value for absent properties, separator and post-summation mask may be null.
    /// </summary>
    TableViewColumnReflectionTreeItem CreateReflectionItem(
        string name,
        Bitmap columnIcon,
        InstanceId columnId,
        TableViewGroupReflectionTreeItem parent,
        InstanceId? id = null,
        TableViewReflectionMask mask = null,
        string defaultValueForAbsentProperties = null,
        JoinType joinType = JoinType.OutputTheValue,
        SortingType sortingType = SortingType.None,
        string separator = null,
        TableViewPostSummationMask postSummationMask = null);

    /// <summary>
    /// Needs the family's facade data, its condition and its location settings. Only the id may be
    /// left out.
    /// </summary>
    TableViewFamilyFilterTreeItem CreateFamilyFilterItem(IFamilyFacadeData facadeData,
        TableViewFilterTreeItem parent, FilterByFamilyCondition condition,
        FamilyLocationInHierarchy familyLocation, AbsenceFamilyLocation absenceFamilyLocation,
        InstanceId? id = null);

    /// <summary>
    /// Takes no id. The expression may be omitted.
    /// </summary>
    TableViewPropertyFilterTreeItem CreatePropertyFilterItem(IPropertyData propertyData,
        TableViewFamilyFilterTreeItem parent, TableViewPropertyFilterExpression expression = null);
}
