using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class NonNegativeScalarAccess
{
    /// <summary>
    /// The constructor throws for a number outside the scalar's range.
    /// </summary>
    public NonNegativeScalar CreateOrThrow(double value) => new(value);
}
