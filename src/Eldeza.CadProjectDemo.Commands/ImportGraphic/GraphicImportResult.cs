/*
 * Pairs an imported transformed graphic view with its parametric models; Empty stands for an
 * import that produced nothing.
 */
#nullable enable

using Eldeza.Import.Commands;
using Eldeza.Mesh;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

public sealed record GraphicImportResult(TransformedGraphicView GraphicView,
    IReadOnlyList<AddTransformedMeshesCommand.ParametricModel> ParametricModels)
{
    public static readonly GraphicImportResult Empty = new(TransformedGraphicView.Empty, []);
}
