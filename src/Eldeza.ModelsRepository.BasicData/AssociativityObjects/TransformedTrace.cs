using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.AssociativityObjects;

/// <summary>
/// Indicate the exact position and orientation of an <see cref="IAxis"/>.
/// </summary>
/// <param name="Id">Unique identifier of the object.</param>
/// <param name="BeginTrace">
/// It indicates the position and direction of the beginning of the geometry
/// of a specific product instance connected to the <see cref="IAxis"/>
/// in <c><paramref name="BeginAxis"/> * P</c> position, where P is the relative position
/// from the product instance to <paramref name="BeginAxis"/>.
/// </param>
/// <param name="EndTrace">
/// It indicates the position and direction of the end of the geometry
/// of a specific product instance connected to the <see cref="IAxis"/>
/// in <c><paramref name="EndAxis"/> * P</c> position, where P is the relative position
/// from the product instance to <paramref name="EndAxis"/>.
/// </param>
/// <param name="BeginAxis">
/// The exact position in the 3D model where the <see cref="IAxis"/> truly begins.
/// </param>
/// <param name="EndAxis">
/// The exact position in the 3D model where the <see cref="IAxis"/> truly ends.
/// </param>
[PublicAPI]
public sealed record TransformedTrace(
	ProductInstanceId Id, ConnectionPointParameters BeginTrace, ConnectionPointParameters EndTrace,
	Position3D BeginAxis, Position3D EndAxis);
