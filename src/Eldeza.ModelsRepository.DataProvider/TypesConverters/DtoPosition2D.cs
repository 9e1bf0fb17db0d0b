/*
 * Stores a Position2D as two plain doubles, X and Y, in meters. Each coordinate is converted
 * through the ValueObjectsAccess.Meter helpers. The converter class only delegates to the DTO's
 * constructor and ToPosition.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoPosition2D
{
	public DtoPosition2D()
	{
	}

	/// <summary>
	/// Each coordinate is unwrapped to its meter value. For example, a position at 2 m and 3.5 m
	/// gives X 2 and Y 3.5.
	/// </summary>
	public DtoPosition2D(Position2D position)
	{
		X = ValueObjectsAccess.Meter.ValueInMeter(position.X);
		Y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
	}

	public Position2D ToPosition()
	{
		return new Position2D(ValueObjectsAccess.Meter.FromMeter(X), ValueObjectsAccess.Meter.FromMeter(Y));
	}

	/// <summary>
	/// A DTO made with the parameterless constructor that never has X set keeps the double default
	/// of 0. ToPosition reads that as 0 meters.
	/// </summary>
	public double X { get; set; }

	public double Y { get; set; }
}

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoPosition2DConverter : DtoConverter<Position2D, DtoPosition2D>
{
	/// <inheritdoc />
	public override DtoPosition2D ToDto(Position2D objInstance)
	{
		return new DtoPosition2D(objInstance);
	}

	/// <inheritdoc />
	public override Position2D FromDto(DtoPosition2D dtoObject)
	{
		ThrowIf.Argument.IsNull(dtoObject);
		return dtoObject.ToPosition();
	}
}
