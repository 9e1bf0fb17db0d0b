/*
 * Serializes a nested family field identifier as an ordered list of per-level DTO identifiers plus
 * a FamilyLocationSpecified flag. It converts back to a NestedFamilyFieldIdInHierarchy. The
 * converter class only guards against null and delegates to the DTO's constructor and
 * ToNestedFamilyFieldIdentifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoNestedFamilyFieldIdentifier
{
	/// <summary>
	/// Holds one entry per level, in the order of the source identifier's IdentifiersHierarchy. The
	/// same order is used when converting back.
	/// </summary>
	public List<DtoFamilyFieldIdentifier> IdentifiersHierarchy { get; set; } = new List<DtoFamilyFieldIdentifier>();

	public DtoNestedFamilyFieldIdentifier()
	{
	}

	public DtoNestedFamilyFieldIdentifier(NestedFamilyFieldIdInHierarchy identifier)
	{
		ThrowIf.Argument.IsNull(identifier);
		IdentifiersHierarchy = identifier.IdentifiersHierarchy.ToList(id => new DtoFamilyFieldIdentifier(id));
		// A DTO built from a domain identifier is always marked true. The parameterless
		// constructor leaves the flag false, so such DTOs are read with the fallback location
		// below.
		FamilyLocationSpecified = true;
	}

	public bool FamilyLocationSpecified { get; set; }

	public NestedFamilyFieldIdInHierarchy ToNestedFamilyFieldIdentifier()
	{
		if (IdentifiersHierarchy == null)
			throw new DtoWasNotInitException(ToString() ?? string.Empty);

		// If the flag is false, every level is converted with FamilyLocation.AnyLevel. If it is
		// true, every level receives null instead. DTOs written by this class and DTOs without the
		// flag are therefore read differently.
		return new NestedFamilyFieldIdInHierarchy(IdentifiersHierarchy.ToConstantList(dto =>
			dto.ToFamilyFieldIdentifier(FamilyLocationSpecified ? default(FamilyLocation?) : FamilyLocation.AnyLevel)));
	}
}

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
public sealed class DtoNestedFamilyFieldIdentifierConverter : DtoConverter<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier>
{
	/// <inheritdoc />
	public override DtoNestedFamilyFieldIdentifier ToDto(NestedFamilyFieldIdInHierarchy objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance);
		return new DtoNestedFamilyFieldIdentifier(objInstance);
	}

	/// <inheritdoc />
	public override NestedFamilyFieldIdInHierarchy FromDto(DtoNestedFamilyFieldIdentifier dtoObject)
	{
		ThrowIf.Argument.IsNull(dtoObject);
		return dtoObject.ToNestedFamilyFieldIdentifier();
	}
}
