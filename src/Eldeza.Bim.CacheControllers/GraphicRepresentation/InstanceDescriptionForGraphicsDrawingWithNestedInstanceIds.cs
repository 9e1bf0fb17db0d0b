/*
 * Pairs a graphics-drawing instance description with the ids of its nested instances, as a mutable
 * record struct.
 */
#pragma warning disable MA0016
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

public record struct InstanceDescriptionForGraphicsDrawingWithNestedInstanceIds(IInstanceDescriptionForGraphicsDrawing InstanceDescription, IEnumerable<ProductInstanceId> NestedInstanceIds);
