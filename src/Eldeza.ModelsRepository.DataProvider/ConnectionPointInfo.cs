/*
 * Positional record holding a connection point's name, transformation, profile type and size.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider
{
	public sealed record ConnectionPointInfo
	(
		string Name,
		TransformationMatrix Transformation,
		PipeProfileType ProfileType,
		Length Width,
		Length Height
	)
	{
	}
}
