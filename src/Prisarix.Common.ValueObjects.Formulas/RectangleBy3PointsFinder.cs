/*
 * Declares the public sealed RectangleBy3PointsFinder class, which has no members.
 */
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

[PublicAPI]
public sealed class RectangleBy3PointsFinder
{
}
