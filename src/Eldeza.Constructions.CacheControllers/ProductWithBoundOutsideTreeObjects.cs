using System.Collections.Generic;
using Eldeza.Constructions.Descriptions;

namespace Eldeza.Constructions.CacheControllers;

/// <summary>
/// A non-construction product with its instances bound outside the construction tree.
/// </summary>
public sealed record ProductWithBoundOutsideTreeObjects(INonConstructionProductDescription Product, IReadOnlyCollection<IBoundOutsideTreeInstanceDescription> BoundOutsideTreeObjects);
