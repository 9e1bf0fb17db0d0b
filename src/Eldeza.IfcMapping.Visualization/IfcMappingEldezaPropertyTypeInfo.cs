/*
 * Describes a property type by its type definition id, type name and matching IFC type, and builds
 * a localized display name once at construction. An info is empty when its id equals
 * TypeDefinitionId.Empty, and equality uses only the id and the ordinal IFC type name.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization;

public sealed class IfcMappingEldezaPropertyTypeInfo : IEquatable<IfcMappingEldezaPropertyTypeInfo>
{
	public IfcMappingEldezaPropertyTypeInfo(TypeDefinitionId typeDefinitionId, string eldezaTypeName, IfcTypeInfo ifcType)
	{
		// The IFC name may be empty but is checked for null, reported under the ifcType parameter.
		Guard.ThrowIf.Argument.IsNull(ifcType.Name, nameof(ifcType));
		Guard.ThrowIf.Argument.IsNull(eldezaTypeName);
		Guard.ThrowIf.Argument.IsNull(typeDefinitionId);
		TypeDefinitionId = typeDefinitionId;
		EldezaTypeName = eldezaTypeName;
		IfcType = ifcType;
		// Runs last because GetDisplayName reads the id, IfcType and EldezaTypeName assigned
		// above.
		DisplayName = GetDisplayName();
	}

	/// <summary>
	/// Its id is TypeDefinitionId.Empty, so IsEmpty holds and DisplayName is empty.
	/// </summary>
	public static readonly IfcMappingEldezaPropertyTypeInfo Empty = new(TypeDefinitionId.Empty, string.Empty, IfcTypeInfo.Empty);

	public TypeDefinitionId TypeDefinitionId { get; }
	public string EldezaTypeName { get; }
	public IfcTypeInfo IfcType { get; }
	public string DisplayName { get; }
	public bool IsEmpty => TypeDefinitionId == TypeDefinitionId.Empty;

	private string GetDisplayName()
	{
		if (IsEmpty)
			return string.Empty;

		// An empty IFC name is shown as the not-found resource text instead.
		var ifcTypeName = string.IsNullOrEmpty(IfcType.Name) ? Resources.Strings.IfcTypeCorrespondenceNotFound : IfcType.Name;
		return Resources.Strings.PropertyTypeToExportToIfc(EldezaTypeName, ifcTypeName);
	}

	public bool Equals(IfcMappingEldezaPropertyTypeInfo? other)
	{
		// EldezaTypeName is not compared, so two infos differing only in it are equal;
		// IfcType.Name compares ordinally.
		return other is not null && TypeDefinitionId == other.TypeDefinitionId && string.Equals(IfcType.Name, other.IfcType.Name, StringComparison.Ordinal);
	}

	public override bool Equals(object? obj)
	{
		return ReferenceEquals(this, obj) || obj is IfcMappingEldezaPropertyTypeInfo other && Equals(other);
	}

	/// <summary>
	/// Hashes the same id and ordinal name that Equals compares, so equal infos hash alike.
	/// </summary>
	public override int GetHashCode() => HashCode.Combine(TypeDefinitionId, StringComparer.Ordinal.GetHashCode(IfcType.Name));
}
