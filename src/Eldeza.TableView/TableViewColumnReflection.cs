/*
 * Immutable record linking a reflection family to a column, with join and sorting types, two
 * masks, a separator and the default text for absent properties.
 */
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView;

/// <summary>
/// Positional record, so equality compares all eight values, including both strings.
/// </summary>
public sealed record TableViewColumnReflection(InstanceId FamilyIdOfReflection,
                                               InstanceId ColumnId,
                                               JoinType JoinType,
                                               SortingType SortingType,
                                               TableViewReflectionMask Mask,
                                               string DefaultValueForAbsentProperties,
                                               string Separator,
                                               TableViewPostSummationMask PostSummationMask);
