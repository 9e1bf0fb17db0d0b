/*
 * Passes a CandelaPerSquareMeter value to and from a plain double unchanged; neither direction
 * applies a factor.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

[PublicAPI]
public sealed class CandelaPerSquareMeterAccess
{
    public double ValueInCandelaPerSquareMeter(CandelaPerSquareMeter candelaPerSquareMeter) => candelaPerSquareMeter.Value;

    public CandelaPerSquareMeter FromCandelaPerSquareMeter(double value) => new(value);
}
