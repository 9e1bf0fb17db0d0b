using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Pairs a table origin on the page with the scaling matrix used to place it.
/// </summary>
internal readonly partial record struct TablePagePlacement(Position3D TableOrigin
    , TransformationMatrixStruct Scaling);
