/*
 * Carries a mesh, a color and the id of the product instance whose graphic is replaced, as a
 * repository command with empty output.
 */
namespace Eldeza.Import.Commands;

using Eldeza.CommonValueObjects;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;



public sealed class ReplaceGraphicWithImportedCommand : IRepositoryCommand<EmptyOutput>
{
    public ReplaceGraphicWithImportedCommand (Mesh mesh, Color color, ProductInstanceId replacingMeshId)
    {
        #region Предусловия

        // Color and mesh must not be null. The replacing id is stored as given, without a check.
        Guard.ThrowIf.Argument.IsNull(color, nameof(color));
        Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));

        #endregion

        Mesh = mesh;
        Color = color;
        ReplacingMeshId = replacingMeshId;
    }


    public string Name => Strings.ReplaceGraphicsCommand;


    public ProductInstanceId ReplacingMeshId { get; }


    public Mesh Mesh { get; }


    public Color Color { get; }
}
