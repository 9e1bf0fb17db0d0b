/*
 * Pairs a connection point of any type with its global transformation, which the ordering helpers
 * read.
 */
using Prisarix.Common.ValueObjects.Common;


namespace Eldeza.ModelRepository.CommonFamilyHelpers;

public readonly record struct ConnectionPointAdapter<TConnectionPoint>(
	TransformationMatrix GlobalTransformation,
	TConnectionPoint ConnectionPoint )
{
}
