using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// A stamp table ready to draw: its template with every drawn cell's generated text.
/// </summary>
/// <param name="Template">The table with its cell text filled in.</param>
/// <param name="Values">The generated text behind its drawn fields.</param>
public sealed record StampTableFill(TableTemplate Template, StampFieldValues Values);
