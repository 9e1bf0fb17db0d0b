/*
 * Wraps a single table cell color as a value type with record equality.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataProvider;

public readonly record struct TableCellColor(Color Color);
