/*
 * Pairs a table cell border's optional line weight with its color, compared by value.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataProvider;

public readonly record struct TableCellBorder(TableLineWeight? Weight, Color Color);
