using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// A point of an incut: the connection it belongs to and where it lies.
/// </summary>
public readonly record struct IncutPoint(ProductInstanceId ConnectionId, Position3D Position);
