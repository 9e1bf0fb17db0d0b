using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

/// <summary>
/// Finds a circle from three picked points; the result is a CircleBy3PointsResult.
/// </summary>
[PublicAPI]
public sealed class CircleBy3PointsFinder
{
}
