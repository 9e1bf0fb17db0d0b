using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// The footprint of a drawn stamp table.
/// </summary>
/// <param name="BlockId">The stamp table block.</param>
/// <param name="Placement">The placement of its geometry.</param>
internal readonly record struct StampTableDrawState(ObjectId BlockId, TransformationMatrixStruct Placement);
