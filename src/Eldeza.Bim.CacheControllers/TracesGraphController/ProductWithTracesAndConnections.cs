/*
 * Bundles the axis descriptions, surface incut points and connection descriptions gathered for one
 * product into a single read-only value.
 */
using Eldeza.Bim.Descriptions;

namespace Eldeza.Bim.CacheControllers.TracesGraphController;

public readonly record struct ProductWithTracesAndConnections(IReadOnlyCollection<IInstanceDescriptionWithAxis> Axes, IReadOnlyCollection<IInstanceWithSurfaceIncutPoints> SurfaceIncutPoints, IReadOnlyCollection<IGlobalInstanceWithConnectionDescription> Connections);
