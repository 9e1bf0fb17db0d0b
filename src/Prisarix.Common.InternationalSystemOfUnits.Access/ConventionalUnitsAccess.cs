/*
 * Moves a ConventionalUnits value to and from a decimal rather than a double, with no scaling in
 * either direction.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class ConventionalUnitsAccess
{
    public decimal ValueInConventionalUnits(ConventionalUnits conventionalUnits) => conventionalUnits.Value;

    public ConventionalUnits FromConventionalUnits(decimal value) => new(value);
}
