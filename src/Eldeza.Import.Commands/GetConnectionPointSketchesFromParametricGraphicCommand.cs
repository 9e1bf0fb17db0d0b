/*
 * A fallible query that holds only the id of the product instance carrying a parametric graphic.
 * Its handler answers with a read-only list of strings, the connection point sketches of that
 * graphic.
 */
using System.Collections.Generic;
using Eldeza.Import.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Import.Commands;

public sealed class GetConnectionPointSketchesFromParametricGraphicCommand : IFallibleRepositoryCommand<IReadOnlyList<string>>
{
  public GetConnectionPointSketchesFromParametricGraphicCommand(ProductInstanceId parametricGraphicProductInstanceId)
  {
    ParametricGraphicProductInstanceId = parametricGraphicProductInstanceId;
  }

  public ProductInstanceId ParametricGraphicProductInstanceId { get; }

  public string Name => Strings.GetConnectionPointSketchNamesFromParametricGraphic;
}
