/*
 * Stores a PrincipalAngle as a double in radians. FromDto rebuilds a Radian and asks
 * PrincipalAngle.TryCreate to accept it.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoPrincipalAngleConverter : DtoConverter<PrincipalAngle, double>
{
	/// <inheritdoc />
	public override double ToDto(PrincipalAngle objInstance)
	{
		return ValueObjectsAccess.Radian.ValueInRadian(objInstance.Radian);
	}
	/// <inheritdoc />
	public override PrincipalAngle FromDto(double dtoObject)
	{
		// A false result from TryCreate becomes an InvalidOperationException. Its fixed message
		// does not include the stored radian value.
		if (!PrincipalAngle.TryCreate(ValueObjectsAccess.Radian.FromRadian(dtoObject), out PrincipalAngle principalAngle))
			throw new InvalidOperationException("Can't create angle");

		return principalAngle;
	}
}
