/*
 * Places one shell in the model; many placements can refer to the same shell object.
 */
using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A coloured mesh placed by a transformation.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class TransformedShellEntityDataTransferObject
{
    public TransformedShellEntityDataTransferObject(ShellEntityDataTransferObject shell, TransformationDataTransferObject transformation)
    {
        // Only the shell can be null; the transformation is a value type whose default has
        // all-zero axes, not Identity.
        ThrowIf.Argument.IsNull(shell);

        Shell = shell;
        Transformation = transformation;
    }

    public ShellEntityDataTransferObject Shell { get; }

    public TransformationDataTransferObject Transformation { get; }
}
