using Eldeza.GraphicPrimitives.DTO;
using Prisarix.Common.Guard;

namespace Eldeza.Mesh;

/// <summary>
/// Turns one shell the IFC helper sends (millimetres) into a model shell (metres).
/// </summary>
public static class TransformedShellEntityDataTransferObjectExtensions
{
    public static TransformedShellEntity ToTransformedShellEntity(this TransformedShellEntityDataTransferObject shell)
    {
        ThrowIf.Argument.IsNull(shell, nameof(shell));

        var mesh = new Mesh(shell.Shell.Mesh.Vertices.Select(TransformedGraphicViewDataTransferObjectExtensions.ToPosition3D).ToArray(), shell.Shell.Mesh.Faces.ToArray());
        return new TransformedShellEntity(new ShellEntity(mesh, shell.Shell.Color), shell.Transformation.ToTransformation());
    }
}
