using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// The geometry of a whole IFC model: every placed shell of every object.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class TransformedGraphicViewDataTransferObject
{
    public TransformedGraphicViewDataTransferObject(IReadOnlyList<TransformedShellEntityDataTransferObject> shells)
    {
        ThrowIf.Argument.IsNull(shells);

        Shells = shells;
    }

    public IReadOnlyList<TransformedShellEntityDataTransferObject> Shells { get; }
}
