/*
 * Requests importing connection points from a parametric graphic instance into an owner product. A
 * dictionary maps each sketch name to the model id of a point.
 */
using System.Collections.Generic;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Import.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Import.Commands;

public sealed class ImportConnectionPointsFromParametricGraphicCommand : ProductCommand, IRepositoryCommand<EmptyOutput>
{
  public ImportConnectionPointsFromParametricGraphicCommand(ModelId ownerId,
    IReadOnlyDictionary<string, ModelId> sketchToPoint, ProductInstanceId parametricGraphicProductInstanceId) : base(ownerId)
  {
    // Only the map is null-checked; the two ids are stored as given.
    Guard.ThrowIf.Argument.IsNull(sketchToPoint);

    SketchToPoint = sketchToPoint;
    // The owner id is kept here as well as being handed to the base ProductCommand.
    OwnerId = ownerId;
    ParametricGraphicProductInstanceId = parametricGraphicProductInstanceId;
  }

  public ModelId OwnerId { get; }

  public IReadOnlyDictionary<string, ModelId> SketchToPoint { get; }

  public ProductInstanceId ParametricGraphicProductInstanceId { get; }

  public string Name => Strings.ImportConnectionPointsFromParametricGraphic;
}
