/*
 * Wraps one immutable volumetric flow and pressure pair so that its two parts can be edited
 * separately. Each setter builds a new pair from the new part and the current other part. GetValue
 * returns the latest pair, and ToString formats pressure in pascals and flow in cubic meters per
 * hour.
 */
#nullable enable

using Eldeza.HVAC.ValueObjects;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

public sealed class VolumetricFlowPressurePairCollectionObject : CollectionObjectBase<VolumetricFlowPressurePair>
{
	/// <summary>
	/// This field is replaced on each edit and not changed in place, so any pair returned earlier
	/// by GetValue keeps its old values.
	/// </summary>
	private VolumetricFlowPressurePair _volumetricFlowPressurePair;

	public VolumetricFlowPressurePairCollectionObject(VolumetricFlowPressurePair volumetricFlowPressurePair)
	{
		Guard.ThrowIf.Argument.IsNull(volumetricFlowPressurePair, "volumetricFlowPressurePair");
		_volumetricFlowPressurePair = volumetricFlowPressurePair;
	}

	public VolumetricFlow? VolumetricFlow
	{
		get
		{
			return _volumetricFlowPressurePair.VolumetricFlow;
		}
		set
		{
			// Assigning null is ignored and the current flow is kept, because a pair cannot hold a
			// missing part.
			if (value.HasValue)
			{
				VolumetricFlow value2 = value.Value;
				_volumetricFlowPressurePair = new VolumetricFlowPressurePair(value2, _volumetricFlowPressurePair.Pressure);
			}
		}
	}

	public Pressure? Pressure
	{
		get
		{
			return _volumetricFlowPressurePair.Pressure;
		}
		set
		{
			if (value.HasValue)
			{
				Pressure value2 = value.Value;
				_volumetricFlowPressurePair = new VolumetricFlowPressurePair(_volumetricFlowPressurePair.VolumetricFlow, value2);
			}
		}
	}

	public override VolumetricFlowPressurePair GetValue()
	{
		return _volumetricFlowPressurePair;
	}

	public override string ToString()
	{
		// Pressure is placed first and flow second in the localized text. Each is followed by its
		// unit string.
		return Strings.VolumetricFlowPressurePairValue(Format(Pressure), Strings.Pa, Format(VolumetricFlow), Strings.CubicMeterPerHour);
	}

	private static string Format(VolumetricFlow? volumetricFlow)
	{
		if (!volumetricFlow.HasValue)
		{
			return string.Empty;
		}
		// The format prints at most three decimals, so 1.23456 becomes "1.235". The third section
		// makes a value that rounds to zero, such as -0.0001, print as "0" and not "-0". A missing
		// flow gives an empty string.
		return ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerHour(volumetricFlow.Value.CubicMeterPerSecond).ToString("0.###;-0.###;0");
	}

	private static string Format(Pressure? pressure)
	{
		if (!pressure.HasValue)
		{
			return string.Empty;
		}
		// Uses the same three-decimal format as flow, and a missing pressure gives an empty
		// string.
		return ValueObjectsAccess.Pascal.ValueInPascal(pressure.Value.Pascal).ToString("0.###;-0.###;0");
	}
}
