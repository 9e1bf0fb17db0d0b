/*
 * Holds a table page's origin, width and height.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

public readonly record struct PlacedTablePage(Position2D Origin, Distance Width, Distance Height);
