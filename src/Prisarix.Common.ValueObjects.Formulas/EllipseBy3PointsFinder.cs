/*
 * Declares the public sealed EllipseBy3PointsFinder class, which has no members.
 */
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

[PublicAPI]
public sealed class EllipseBy3PointsFinder
{
}
