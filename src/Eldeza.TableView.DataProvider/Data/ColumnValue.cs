/*
 * An immutable pair of a column's InstanceId and its text value, compared by value.
 */
namespace Eldeza.TableView.DataProvider.Data;

using Eldeza.ModelsRepository.DataProvider;

public readonly record struct ColumnValue(InstanceId ColumnId, string Value);
