using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.TableView.ProfileDataBuilding;

/// <summary>
/// The families of one table view profile product, as the profile builder reads them: the profile,
/// its name, its columns and groups, the groups' column reflections and their filters.
/// </summary>
public sealed record TableViewProfileBuildInput(ITableViewProfile Profile,
                                                string Name,
                                                IReadOnlyList<ITableViewColumnInfo> Columns,
                                                IReadOnlyList<ITableViewGroup> Groups,
                                                IReadOnlyList<ITableViewColumnReflection> Reflections,
                                                IReadOnlyList<ITableViewFilter> Filters,
                                                IReadOnlyList<ITableViewFilterByFamily> FiltersByFamily,
                                                IReadOnlyList<ITableViewFilterByPropertyCondition> FiltersByPropertyConditions,
                                                IReadOnlyList<ITableViewFilterByPropertyExpression> FiltersByPropertyExpressions,
                                                IReadOnlyList<ITableViewFilterByReferencedObject> FiltersByReferencedObjects);
