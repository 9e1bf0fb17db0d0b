/*
 * Stores a Position3D as three plain doubles, X, Y and Z, in meters. Each coordinate is converted
 * through the ValueObjectsAccess.Meter helpers in both directions. The converter class only
 * delegates to the DTO's constructor and ToPosition.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoPosition3D
{
	public DtoPosition3D()
	{
	}

	/// <summary>
	/// Each coordinate is unwrapped to its meter value. For example, a position at 1 m, 2 m and 0.5
	/// m gives X 1, Y 2 and Z 0.5.
	/// </summary>
	public DtoPosition3D(Position3D position)
	{
		X = ValueObjectsAccess.Meter.ValueInMeter(position.X);
		Y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
		Z = ValueObjectsAccess.Meter.ValueInMeter(position.Z);
	}

	public Position3D ToPosition()
	{
		return new Position3D(ValueObjectsAccess.Meter.FromMeter(X), ValueObjectsAccess.Meter.FromMeter(Y), ValueObjectsAccess.Meter.FromMeter(Z));
	}

	public double X { get; set; }

	public double Y { get; set; }

	/// <summary>
	/// Any coordinate never set keeps the double default of 0. ToPosition reads it as 0 meters, not
	/// as missing.
	/// </summary>
	public double Z { get; set; }
}

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoPosition3DConverter : DtoConverter<Position3D, DtoPosition3D>
{
	/// <inheritdoc />
	public override DtoPosition3D ToDto(Position3D objInstance)
	{
		return new DtoPosition3D(objInstance);
	}

	/// <inheritdoc />
	public override Position3D FromDto(DtoPosition3D dtoObject)
	{
		ThrowIf.Argument.IsNull(dtoObject);
		return dtoObject.ToPosition();
	}
}
