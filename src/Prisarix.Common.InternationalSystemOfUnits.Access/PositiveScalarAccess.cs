using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class PositiveScalarAccess
{
    /// <summary>
    /// The constructor throws for a number outside the scalar's range.
    /// </summary>
    public PositiveScalar CreateOrThrow(double value) => new(value);
}
