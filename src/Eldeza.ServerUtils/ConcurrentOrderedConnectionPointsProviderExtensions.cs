/*
 * Finds the two connection points of a product instance that owns exactly one nested instance with
 * exactly two connection points, placed in the outer instance's space. Transformations are
 * multiplied from the outer instance through each nested instance down to each connection point,
 * and the provider then sets the order of the pair.
 */
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.CodeConventions.Guard.ThrowIf;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils;

internal static class ConcurrentOrderedConnectionPointsProviderExtensions
{
	/// <summary>
	/// Returns true only when exactly one nested instance qualifies. For example, nested instances
	/// with 2, 1 and 3 points give the pair from the first one, but two instances with 2 points
	/// each give false and null. When none qualifies, the output is an empty list and the result is
	/// false.
	/// </summary>
	public static bool TryGetOnlyTwoConnectionPointsOfProductInstance(this IConcurrentOrderedConnectionPointsProvider orderedConnectionPointsProvider,
		IReadOnlyProductInstance productInstance,
		in TransformationMatrixStruct productInstanceTransformation,
		[MaybeNullWhen(false)] out IReadOnlyList<ConnectionPointWithPosition> connectionPoints)
	{
		Argument.IsNull(orderedConnectionPointsProvider);
		Argument.IsNull(productInstance);

		var connectionPointsList = new List<ConnectionPointWithPosition>();
		foreach (var innerInstance in productInstance.NestedInstances)
		{
			// Every nested instance must carry a space graphic model facade; the OrThrow lookup
			// throws otherwise.
			var transformation = productInstanceTransformation * innerInstance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;

			if (TrySelectExactlyTwoConnectionPoints(transformation, innerInstance.NestedInstances, out var firstConnectionPoint, out var secondConnectionPoint))
			{
				if (connectionPointsList.Count > 0)
				{
					connectionPoints = null;
					return false;
				}

				// The order is decided with the nested instance's combined transformation, and the
				// adapters are passed by ref so the provider may swap them.
				orderedConnectionPointsProvider.DetermineConnectionPointsOrder(transformation, ref firstConnectionPoint, ref secondConnectionPoint);
				connectionPointsList.Add(firstConnectionPoint.ConnectionPoint);
				connectionPointsList.Add(secondConnectionPoint.ConnectionPoint);
			}
		}

		connectionPoints = connectionPointsList;
		return connectionPoints.Count == 2;
	}

	/// <summary>
	/// Counts only children that carry both a graphic model facade and a connection point facade,
	/// and a third such child ends the search with false at once. An adapter equal to default marks
	/// a slot not yet filled.
	/// </summary>
	private static bool TrySelectExactlyTwoConnectionPoints(TransformationMatrix instanceTransformation,
		IEnumerable<IReadOnlyProductInstance> innerConnections,
		out ConnectionPointAdapter<ConnectionPointWithPosition> firstConnectionPoint,
		out ConnectionPointAdapter<ConnectionPointWithPosition> secondConnectionPoint)
	{
		firstConnectionPoint = default;
		secondConnectionPoint = default;

		foreach (var innerConnection in innerConnections)
		{
			if (innerConnection.TryGetPredefinedFacade<ISpaceGraphicModel>(out var graphicModel)
				&& innerConnection.TryGetPredefinedFacade<ISpaceConnectionPoint>(out var connectionPoint))
			{
				// The connection point's placement is the nested instance's combined transform
				// times the child's own graphic transform.
				var transformation = instanceTransformation * graphicModel.Transformation;

				if (firstConnectionPoint == default)
				{
					firstConnectionPoint = ToAdapter(transformation, connectionPoint);
				}
				else if (secondConnectionPoint == default)
				{
					secondConnectionPoint = ToAdapter(transformation, connectionPoint);
				}
				else
				{
					return false;
				}
			}
		}

		return secondConnectionPoint != default;
	}

	private static ConnectionPointAdapter<ConnectionPointWithPosition> ToAdapter(TransformationMatrix matrix,
		ISpaceConnectionPoint connectionPoint) =>
		new(matrix, new(new(connectionPoint), matrix));
}
