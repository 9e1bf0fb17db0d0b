/*
 * Immutable pair of a volumetric flow and a pressure. Equality compares both components, and the
 * hash combines them the same way SpeedPressurePair does.
 */
using System;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.HVAC.ValueObjects;

public sealed class VolumetricFlowPressurePair : IEquatable<VolumetricFlowPressurePair>
{
    public VolumetricFlowPressurePair(VolumetricFlow volumetricFlow, Pressure pressure)
    {
        VolumetricFlow = volumetricFlow;
        Pressure       = pressure;
    }

    public VolumetricFlow VolumetricFlow { get; }
    public Pressure       Pressure       { get; }

    public bool Equals(VolumetricFlowPressurePair? other)
    {
        // The class defines no == operator, so this is a reference null check. After it, equal
        // components decide the result.
        if (other == null) return false;

        if (ReferenceEquals(this, other)) return true;

        return VolumetricFlow.Equals(other.VolumetricFlow) && Pressure.Equals(other.Pressure);
    }

    public override bool Equals(object? obj)
    {
        return obj != null && (ReferenceEquals(this, obj) || Equals(obj as VolumetricFlowPressurePair));
    }

    public override int GetHashCode() => VolumetricFlow.GetHashCode() * 397 ^ Pressure.GetHashCode();
}
