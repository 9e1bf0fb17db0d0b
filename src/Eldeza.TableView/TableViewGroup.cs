/*
 * Immutable description of one table view group: its name, counter start settings, empty-row
 * padding around subgroups, column reflections, filters, nested groups and column sort order.
 */
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;


namespace Eldeza.TableView;


/// <summary>
/// Groups nest through InnerGroups; the empty-row counts are unsigned, while InitialCounterValue
/// may be negative.
/// </summary>
public sealed record TableViewGroup(InstanceId Id,
                                    string Name,
                                    bool GroupUp,
                                    InitialValueSettingMethod InitialValueSettingMethod,
                                    int InitialCounterValue,
                                    uint NumberOfEmptyRowsBeforeSubGroups,
                                    uint NumberOfEmptyRowsAfterSubGroups,
                                    ConstantList<TableViewColumnReflection> Reflections,
                                    ConstantList<TableViewFilter> Filters,
                                    ConstantList<TableViewGroup> InnerGroups,
                                    ConstantList<InstanceId> ColumnsSortingOrder);
