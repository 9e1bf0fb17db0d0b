/*
 * Carries an immutable request to add meshes to the product whose model id goes to the base
 * ProductCommand. The request holds one transformed graphic view plus a list of parametric models.
 * Because it is fallible with EmptyOutput, its handler reports only success or failure, not a
 * value.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Import.Commands;

public sealed class AddTransformedMeshesCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
  /// <summary>
  /// Each entry bundles the raw model bytes with the colour, part name and parametric graphic
  /// variables that belong to it.
  /// </summary>
  public sealed record ParametricModel(
    byte[] Data,
    Color Color,
    string PartName,
    IReadOnlyList<ParametricGraphicVariable> ParametricGraphicVariables);

  public AddTransformedMeshesCommand(
    ModelId productId,
    TransformedGraphicView graphicView,
    IReadOnlyList<ParametricModel> parametricModels) : base(productId)
  {
    Guard.ThrowIf.Argument.IsNull(parametricModels);

    GraphicView = graphicView;
    ParametricModels = parametricModels;
  }

  public TransformedGraphicView GraphicView { get; }

  public IReadOnlyList<ParametricModel> ParametricModels { get; }

  public string Name => Strings.AddMeshesCommand;
}
