/*
 * Bundles a placed table block and a constant list of placed table pages into one sealed
 * positional record.
 */
using System.Diagnostics.CodeAnalysis;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments;

[SuppressMessage("Minor Code Smell", "S4035")]
public sealed record TableBlock(PlacedTableBlock Block, ConstantList<PlacedTablePage> Pages);
