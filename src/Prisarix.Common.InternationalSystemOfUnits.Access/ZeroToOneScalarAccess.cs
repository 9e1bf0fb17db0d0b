using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class ZeroToOneScalarAccess
{
    /// <summary>
    /// The constructor throws for a number outside the scalar's range.
    /// </summary>
    public ZeroToOneScalar CreateOrThrow(double value) => new(value);
}
