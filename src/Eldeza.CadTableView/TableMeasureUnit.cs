using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadTableView;

/// <summary>
/// Measurement unit of a table structure being drawn.
/// </summary>
/// <remarks>
/// The unit holds the range of its rows in the structure being drawn and the key of its content, under which its
/// heights are stored.
/// </remarks>
internal readonly record struct TableMeasureUnit(TableRowRange Rows, TableMeasureUnitKey Key);
