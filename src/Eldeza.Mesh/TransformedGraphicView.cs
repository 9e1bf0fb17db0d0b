using Prisarix.Common.Guard;

namespace Eldeza.Mesh;

/// <summary>
/// The geometry of a whole imported model: every placed shell of every object.
/// </summary>
public sealed class TransformedGraphicView
{
    /// <summary>
    /// A view without shells, for a model that gave no geometry.
    /// </summary>
    public static readonly TransformedGraphicView Empty = new(Array.Empty<TransformedShellEntity>());

    public TransformedGraphicView(IReadOnlyList<TransformedShellEntity> entities)
    {
        ThrowIf.Argument.IsNull(entities, nameof(entities));

        Entities = entities;
    }

    public IReadOnlyList<TransformedShellEntity> Entities { get; }
}
