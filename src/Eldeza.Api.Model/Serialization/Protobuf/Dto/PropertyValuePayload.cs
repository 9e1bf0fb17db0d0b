/*
 * Carries one property value through protobuf as a message with one nullable member per supported
 * type, where Pack fills exactly one member and Unpack reads it back. Pack compares the declared
 * type against a fixed list: eight primitives go to fields 1 to 8, and the listed DTO types go to
 * fields 9 to 34, 36 and 37. Any other type is serialized by
 * PayloadSerializationForGeneratorContract into FallbackBytes, field 35. Unpack must be given the
 * same type that was passed to Pack, because it selects the member by that type and does no
 * conversion between types. The static constructor passes every DTO type that has its own member
 * to PayloadSerializationForGeneratorContract.RegisterType before Pack or Unpack can run.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization.Protobuf.Dto;

/// <summary>
/// Payload-level value transfer. <see cref="Pack"/> / <see cref="Unpack"/> dispatch by type:
/// fields No. 1 to 8 hold primitives, fields No. 9 and up hold known DTO types;
/// any other type is stored serialized in <see cref="FallbackBytes"/>.
/// </summary>
[ProtoContract]
internal sealed class PropertyValuePayload
{
	/// <summary>
	/// The runtime runs this once, before the first instance is created or any static member such
	/// as Pack is used, so registration always precedes packing and unpacking. The 28 types listed
	/// here are exactly the types that have their own members, in the same order as the branches in
	/// Pack and Unpack. A new dedicated type needs an entry here, a property with an unused field
	/// number, and a branch in both Pack and Unpack.
	/// </summary>
	static PropertyValuePayload()
	{
		// Color is the only registered type without the Dto prefix, and it comes from
		// Eldeza.CommonValueObjects rather than this DTO namespace.
		PayloadSerializationForGeneratorContract.RegisterType(typeof(Color));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoBoundingBox3D));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoCompressedMesh));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoDataReferenceCollectionFieldId));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoDataReferenceFieldId));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoDataValueFieldId));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoFamilyFieldIdentifier));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoFilePath));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoIfcMappingExportMaskDependency));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoIfcMappingImportMaskDependency));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoIfcObjectClass));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoIfcPropertyName));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoIncutPoint));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoInstanceId));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoNestedFamilyFieldIdentifier));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoPosition2D));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoPosition3D));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoRepositoryObjectId));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoSpaceVector));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoSpeedColorPair));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoSpeedPressurePair));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoTaggedCrossSectionArea));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoTransformationMatrix));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoTypeDefinitionId));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoVector3));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoVolumetricFlowPressurePair));
		// The two table cell style types hold field numbers 36 and 37, after FallbackBytes took
		// 35. Field numbers form the wire identity, so any payload written earlier is read back
		// correctly only while these numbers stay as they are.
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoTableCellStyle));
		PayloadSerializationForGeneratorContract.RegisterType(typeof(DtoTableCellStyleOverride));
	}

	/// <summary>Gets or sets Double.</summary>
	[ProtoMember(1)]
	public double? Double { get; set; }

	/// <summary>Gets or sets String.</summary>
	[ProtoMember(2)]
	public string? String { get; set; }

	/// <summary>Gets or sets Int.</summary>
	[ProtoMember(3)]
	public int? Int { get; set; }

	/// <summary>Gets or sets Bool.</summary>
	[ProtoMember(4)]
	public bool? Bool { get; set; }

	/// <summary>Gets or sets UInt.</summary>
	[ProtoMember(5)]
	public uint? UInt { get; set; }

	/// <summary>Gets or sets Decimal.</summary>
	[ProtoMember(6)]
	public decimal? Decimal { get; set; }

	/// <summary>Gets or sets GuidValue.</summary>
	[ProtoMember(7)]
	public System.Guid? GuidValue { get; set; }

	/// <summary>Gets or sets Bytes.</summary>
	[ProtoMember(8)]
	public byte[]? Bytes { get; set; }

	/// <summary>Gets or sets Color.</summary>
	[ProtoMember(9)]
	public Color? Color { get; set; }

	/// <summary>Gets or sets DtoBoundingBox3D.</summary>
	[ProtoMember(10)]
	public DtoBoundingBox3D? DtoBoundingBox3D { get; set; }

	/// <summary>Gets or sets DtoCompressedMesh.</summary>
	[ProtoMember(11)]
	public DtoCompressedMesh? DtoCompressedMesh { get; set; }

	/// <summary>Gets or sets DtoDataReferenceCollectionFieldId.</summary>
	[ProtoMember(12)]
	public DtoDataReferenceCollectionFieldId? DtoDataReferenceCollectionFieldId { get; set; }

	/// <summary>Gets or sets DtoDataReferenceFieldId.</summary>
	[ProtoMember(13)]
	public DtoDataReferenceFieldId? DtoDataReferenceFieldId { get; set; }

	/// <summary>Gets or sets DtoDataValueFieldId.</summary>
	[ProtoMember(14)]
	public DtoDataValueFieldId? DtoDataValueFieldId { get; set; }

	/// <summary>Gets or sets DtoFamilyFieldIdentifier.</summary>
	[ProtoMember(15)]
	public DtoFamilyFieldIdentifier? DtoFamilyFieldIdentifier { get; set; }

	/// <summary>Gets or sets DtoFilePath.</summary>
	[ProtoMember(16)]
	public DtoFilePath? DtoFilePath { get; set; }

	/// <summary>Gets or sets DtoIfcMappingExportMaskDependency.</summary>
	[ProtoMember(17)]
	public DtoIfcMappingExportMaskDependency? DtoIfcMappingExportMaskDependency { get; set; }

	/// <summary>Gets or sets DtoIfcMappingImportMaskDependency.</summary>
	[ProtoMember(18)]
	public DtoIfcMappingImportMaskDependency? DtoIfcMappingImportMaskDependency { get; set; }

	/// <summary>Gets or sets DtoIfcObjectClass.</summary>
	[ProtoMember(19)]
	public DtoIfcObjectClass? DtoIfcObjectClass { get; set; }

	/// <summary>Gets or sets DtoIfcPropertyName.</summary>
	[ProtoMember(20)]
	public DtoIfcPropertyName? DtoIfcPropertyName { get; set; }

	/// <summary>Gets or sets DtoIncutPoint.</summary>
	[ProtoMember(21)]
	public DtoIncutPoint? DtoIncutPoint { get; set; }

	/// <summary>Gets or sets DtoInstanceId.</summary>
	[ProtoMember(22)]
	public DtoInstanceId? DtoInstanceId { get; set; }

	/// <summary>Gets or sets DtoNestedFamilyFieldIdentifier.</summary>
	[ProtoMember(23)]
	public DtoNestedFamilyFieldIdentifier? DtoNestedFamilyFieldIdentifier { get; set; }

	/// <summary>Gets or sets DtoPosition2D.</summary>
	[ProtoMember(24)]
	public DtoPosition2D? DtoPosition2D { get; set; }

	/// <summary>Gets or sets DtoPosition3D.</summary>
	[ProtoMember(25)]
	public DtoPosition3D? DtoPosition3D { get; set; }

	/// <summary>Gets or sets DtoRepositoryObjectId.</summary>
	[ProtoMember(26)]
	public DtoRepositoryObjectId? DtoRepositoryObjectId { get; set; }

	/// <summary>Gets or sets DtoSpaceVector.</summary>
	[ProtoMember(27)]
	public DtoSpaceVector? DtoSpaceVector { get; set; }

	/// <summary>Gets or sets DtoSpeedColorPair.</summary>
	[ProtoMember(28)]
	public DtoSpeedColorPair? DtoSpeedColorPair { get; set; }

	/// <summary>Gets or sets DtoSpeedPressurePair.</summary>
	[ProtoMember(29)]
	public DtoSpeedPressurePair? DtoSpeedPressurePair { get; set; }

	/// <summary>Gets or sets DtoTaggedCrossSectionArea.</summary>
	[ProtoMember(30)]
	public DtoTaggedCrossSectionArea? DtoTaggedCrossSectionArea { get; set; }

	/// <summary>Gets or sets DtoTransformationMatrix.</summary>
	[ProtoMember(31)]
	public DtoTransformationMatrix? DtoTransformationMatrix { get; set; }

	/// <summary>Gets or sets DtoTypeDefinitionId.</summary>
	[ProtoMember(32)]
	public DtoTypeDefinitionId? DtoTypeDefinitionId { get; set; }

	/// <summary>Gets or sets DtoVector3.</summary>
	[ProtoMember(33)]
	public DtoVector3? DtoVector3 { get; set; }

	/// <summary>Gets or sets DtoVolumetricFlowPressurePair.</summary>
	[ProtoMember(34)]
	public DtoVolumetricFlowPressurePair? DtoVolumetricFlowPressurePair { get; set; }

	/// <summary>Gets or sets DtoTableCellStyle.</summary>
	[ProtoMember(36)]
	public DtoTableCellStyle? DtoTableCellStyle { get; set; }

	/// <summary>Gets or sets DtoTableCellStyleOverride.</summary>
	[ProtoMember(37)]
	public DtoTableCellStyleOverride? DtoTableCellStyleOverride { get; set; }

	/// <summary>Gets or sets FallbackBytes.</summary>
	[ProtoMember(35)]
	public byte[]? FallbackBytes { get; set; }

	/// <summary>
	/// Builds a payload with exactly one member set, chosen by exact equality on dtoType. A
	/// subclass of a listed DTO, or any type not listed, therefore goes to the fallback path. The
	/// cast in each branch throws InvalidCastException if dtoValue is not of dtoType, and a null
	/// dtoValue with a value-type dtoType such as double throws on unboxing. Example: Pack(3.5,
	/// typeof(double)) sets only Double, so protobuf writes field 1 and leaves the other members
	/// null.
	/// </summary>
	internal static PropertyValuePayload Pack(object dtoValue, System.Type dtoType)
	{
		// Each branch tests for one distinct type, so at most one branch can match, and reordering
		// the branches does not change the result.
		if (dtoType == typeof(double) )
		{
			return new PropertyValuePayload { Double = (double)dtoValue };
		}
		// A null string passes the cast and produces a payload with no member set. A later
		// Unpack(typeof(string)) then finds String null and FallbackBytes null, and throws.
		if (dtoType == typeof(string) )
		{
			return new PropertyValuePayload { String = (string)dtoValue };
		}
		if (dtoType == typeof(int) )
		{
			return new PropertyValuePayload { Int = (int)dtoValue };
		}
		if (dtoType == typeof(bool) )
		{
			return new PropertyValuePayload { Bool = (bool)dtoValue };
		}
		if (dtoType == typeof(uint) )
		{
			return new PropertyValuePayload { UInt = (uint)dtoValue };
		}
		if (dtoType == typeof(decimal) )
		{
			return new PropertyValuePayload { Decimal = (decimal)dtoValue };
		}
		if (dtoType == typeof(System.Guid) )
		{
			return new PropertyValuePayload { GuidValue = (System.Guid)dtoValue };
		}
		// The same array instance is stored in Bytes, so changing the caller's array before
		// serialization changes what gets written.
		if (dtoType == typeof(byte[]) )
		{
			return new PropertyValuePayload { Bytes = (byte[])dtoValue };
		}
		// Color is the first branch for the message-typed members, which take field numbers 9 and
		// up, while the primitives above use fields 1 to 8.
		if (dtoType == typeof(Color) )
		{
			return new PropertyValuePayload { Color = (Color)dtoValue };
		}
		if (dtoType == typeof(DtoBoundingBox3D) )
		{
			return new PropertyValuePayload { DtoBoundingBox3D = (DtoBoundingBox3D)dtoValue };
		}
		if (dtoType == typeof(DtoCompressedMesh) )
		{
			return new PropertyValuePayload { DtoCompressedMesh = (DtoCompressedMesh)dtoValue };
		}
		if (dtoType == typeof(DtoDataReferenceCollectionFieldId) )
		{
			return new PropertyValuePayload { DtoDataReferenceCollectionFieldId = (DtoDataReferenceCollectionFieldId)dtoValue };
		}
		if (dtoType == typeof(DtoDataReferenceFieldId) )
		{
			return new PropertyValuePayload { DtoDataReferenceFieldId = (DtoDataReferenceFieldId)dtoValue };
		}
		if (dtoType == typeof(DtoDataValueFieldId) )
		{
			return new PropertyValuePayload { DtoDataValueFieldId = (DtoDataValueFieldId)dtoValue };
		}
		if (dtoType == typeof(DtoFamilyFieldIdentifier) )
		{
			return new PropertyValuePayload { DtoFamilyFieldIdentifier = (DtoFamilyFieldIdentifier)dtoValue };
		}
		if (dtoType == typeof(DtoFilePath) )
		{
			return new PropertyValuePayload { DtoFilePath = (DtoFilePath)dtoValue };
		}
		if (dtoType == typeof(DtoIfcMappingExportMaskDependency) )
		{
			return new PropertyValuePayload { DtoIfcMappingExportMaskDependency = (DtoIfcMappingExportMaskDependency)dtoValue };
		}
		if (dtoType == typeof(DtoIfcMappingImportMaskDependency) )
		{
			return new PropertyValuePayload { DtoIfcMappingImportMaskDependency = (DtoIfcMappingImportMaskDependency)dtoValue };
		}
		if (dtoType == typeof(DtoIfcObjectClass) )
		{
			return new PropertyValuePayload { DtoIfcObjectClass = (DtoIfcObjectClass)dtoValue };
		}
		if (dtoType == typeof(DtoIfcPropertyName) )
		{
			return new PropertyValuePayload { DtoIfcPropertyName = (DtoIfcPropertyName)dtoValue };
		}
		if (dtoType == typeof(DtoIncutPoint) )
		{
			return new PropertyValuePayload { DtoIncutPoint = (DtoIncutPoint)dtoValue };
		}
		if (dtoType == typeof(DtoInstanceId) )
		{
			return new PropertyValuePayload { DtoInstanceId = (DtoInstanceId)dtoValue };
		}
		if (dtoType == typeof(DtoNestedFamilyFieldIdentifier) )
		{
			return new PropertyValuePayload { DtoNestedFamilyFieldIdentifier = (DtoNestedFamilyFieldIdentifier)dtoValue };
		}
		if (dtoType == typeof(DtoPosition2D) )
		{
			return new PropertyValuePayload { DtoPosition2D = (DtoPosition2D)dtoValue };
		}
		if (dtoType == typeof(DtoPosition3D) )
		{
			return new PropertyValuePayload { DtoPosition3D = (DtoPosition3D)dtoValue };
		}
		if (dtoType == typeof(DtoRepositoryObjectId) )
		{
			return new PropertyValuePayload { DtoRepositoryObjectId = (DtoRepositoryObjectId)dtoValue };
		}
		if (dtoType == typeof(DtoSpaceVector) )
		{
			return new PropertyValuePayload { DtoSpaceVector = (DtoSpaceVector)dtoValue };
		}
		if (dtoType == typeof(DtoSpeedColorPair) )
		{
			return new PropertyValuePayload { DtoSpeedColorPair = (DtoSpeedColorPair)dtoValue };
		}
		if (dtoType == typeof(DtoSpeedPressurePair) )
		{
			return new PropertyValuePayload { DtoSpeedPressurePair = (DtoSpeedPressurePair)dtoValue };
		}
		if (dtoType == typeof(DtoTaggedCrossSectionArea) )
		{
			return new PropertyValuePayload { DtoTaggedCrossSectionArea = (DtoTaggedCrossSectionArea)dtoValue };
		}
		if (dtoType == typeof(DtoTransformationMatrix) )
		{
			return new PropertyValuePayload { DtoTransformationMatrix = (DtoTransformationMatrix)dtoValue };
		}
		if (dtoType == typeof(DtoTypeDefinitionId) )
		{
			return new PropertyValuePayload { DtoTypeDefinitionId = (DtoTypeDefinitionId)dtoValue };
		}
		if (dtoType == typeof(DtoVector3) )
		{
			return new PropertyValuePayload { DtoVector3 = (DtoVector3)dtoValue };
		}
		if (dtoType == typeof(DtoVolumetricFlowPressurePair) )
		{
			return new PropertyValuePayload { DtoVolumetricFlowPressurePair = (DtoVolumetricFlowPressurePair)dtoValue };
		}
		if (dtoType == typeof(DtoTableCellStyle) )
		{
			return new PropertyValuePayload { DtoTableCellStyle = (DtoTableCellStyle)dtoValue };
		}
		if (dtoType == typeof(DtoTableCellStyleOverride) )
		{
			return new PropertyValuePayload { DtoTableCellStyleOverride = (DtoTableCellStyleOverride)dtoValue };
		}
		// This is reached only when dtoType matched none of the listed types. In that case
		// FallbackBytes is the only member set, and Unpack must later receive the same dtoType to
		// deserialize it.
		return new PropertyValuePayload { FallbackBytes = PayloadSerializationForGeneratorContract.Serialize(dtoValue, dtoType) };
	}

	/// <summary>
	/// Returns the member that matches dtoType, boxed if it is a value type. Each test requires
	/// both the exact type and a set member, so a type mismatch falls through rather than
	/// converting. Example: if the payload was packed from int 7, then Unpack(typeof(double)) finds
	/// Double null, and no other branch matches double. FallbackBytes is null, so the call ends in
	/// the InvalidOperationException below. Unpack(typeof(int)) on the same payload returns a boxed
	/// 7.
	/// </summary>
	internal object Unpack(System.Type dtoType)
	{
		// HasValue separates a stored 0.0 from a missing value, because protobuf leaves an unset
		// nullable member null after deserialization.
		if (dtoType == typeof(double) && Double.HasValue)
		{
			return Double.Value;
		}
		// An empty string is still returned here, since only null fails the test.
		if (dtoType == typeof(string) && String != null)
		{
			return String;
		}
		if (dtoType == typeof(int) && Int.HasValue)
		{
			return Int.Value;
		}
		if (dtoType == typeof(bool) && Bool.HasValue)
		{
			return Bool.Value;
		}
		if (dtoType == typeof(uint) && UInt.HasValue)
		{
			return UInt.Value;
		}
		if (dtoType == typeof(decimal) && Decimal.HasValue)
		{
			return Decimal.Value;
		}
		if (dtoType == typeof(System.Guid) && GuidValue.HasValue)
		{
			return GuidValue.Value;
		}
		// Returns the stored array itself, without copying it.
		if (dtoType == typeof(byte[]) && Bytes != null)
		{
			return Bytes;
		}
		// The cast to object? makes the null test work whether Color is a class or a struct. For a
		// nullable struct, the boxed result is null when no value is present, and any == operator
		// the type defines is bypassed.
		if (dtoType == typeof(Color) && (object?)Color != null)
		{
			return Color;
		}
		// The DTO branches from here on follow the same pattern and the same order as in Pack. A
		// DTO member that is present but belongs to a different type than dtoType is ignored.
		if (dtoType == typeof(DtoBoundingBox3D) && (object?)DtoBoundingBox3D != null)
		{
			return DtoBoundingBox3D;
		}
		if (dtoType == typeof(DtoCompressedMesh) && (object?)DtoCompressedMesh != null)
		{
			return DtoCompressedMesh;
		}
		if (dtoType == typeof(DtoDataReferenceCollectionFieldId) && (object?)DtoDataReferenceCollectionFieldId != null)
		{
			return DtoDataReferenceCollectionFieldId;
		}
		if (dtoType == typeof(DtoDataReferenceFieldId) && (object?)DtoDataReferenceFieldId != null)
		{
			return DtoDataReferenceFieldId;
		}
		if (dtoType == typeof(DtoDataValueFieldId) && (object?)DtoDataValueFieldId != null)
		{
			return DtoDataValueFieldId;
		}
		if (dtoType == typeof(DtoFamilyFieldIdentifier) && (object?)DtoFamilyFieldIdentifier != null)
		{
			return DtoFamilyFieldIdentifier;
		}
		if (dtoType == typeof(DtoFilePath) && (object?)DtoFilePath != null)
		{
			return DtoFilePath;
		}
		if (dtoType == typeof(DtoIfcMappingExportMaskDependency) && (object?)DtoIfcMappingExportMaskDependency != null)
		{
			return DtoIfcMappingExportMaskDependency;
		}
		if (dtoType == typeof(DtoIfcMappingImportMaskDependency) && (object?)DtoIfcMappingImportMaskDependency != null)
		{
			return DtoIfcMappingImportMaskDependency;
		}
		if (dtoType == typeof(DtoIfcObjectClass) && (object?)DtoIfcObjectClass != null)
		{
			return DtoIfcObjectClass;
		}
		if (dtoType == typeof(DtoIfcPropertyName) && (object?)DtoIfcPropertyName != null)
		{
			return DtoIfcPropertyName;
		}
		if (dtoType == typeof(DtoIncutPoint) && (object?)DtoIncutPoint != null)
		{
			return DtoIncutPoint;
		}
		if (dtoType == typeof(DtoInstanceId) && (object?)DtoInstanceId != null)
		{
			return DtoInstanceId;
		}
		if (dtoType == typeof(DtoNestedFamilyFieldIdentifier) && (object?)DtoNestedFamilyFieldIdentifier != null)
		{
			return DtoNestedFamilyFieldIdentifier;
		}
		if (dtoType == typeof(DtoPosition2D) && (object?)DtoPosition2D != null)
		{
			return DtoPosition2D;
		}
		if (dtoType == typeof(DtoPosition3D) && (object?)DtoPosition3D != null)
		{
			return DtoPosition3D;
		}
		if (dtoType == typeof(DtoRepositoryObjectId) && (object?)DtoRepositoryObjectId != null)
		{
			return DtoRepositoryObjectId;
		}
		if (dtoType == typeof(DtoSpaceVector) && (object?)DtoSpaceVector != null)
		{
			return DtoSpaceVector;
		}
		if (dtoType == typeof(DtoSpeedColorPair) && (object?)DtoSpeedColorPair != null)
		{
			return DtoSpeedColorPair;
		}
		if (dtoType == typeof(DtoSpeedPressurePair) && (object?)DtoSpeedPressurePair != null)
		{
			return DtoSpeedPressurePair;
		}
		if (dtoType == typeof(DtoTaggedCrossSectionArea) && (object?)DtoTaggedCrossSectionArea != null)
		{
			return DtoTaggedCrossSectionArea;
		}
		if (dtoType == typeof(DtoTransformationMatrix) && (object?)DtoTransformationMatrix != null)
		{
			return DtoTransformationMatrix;
		}
		if (dtoType == typeof(DtoTypeDefinitionId) && (object?)DtoTypeDefinitionId != null)
		{
			return DtoTypeDefinitionId;
		}
		if (dtoType == typeof(DtoVector3) && (object?)DtoVector3 != null)
		{
			return DtoVector3;
		}
		if (dtoType == typeof(DtoVolumetricFlowPressurePair) && (object?)DtoVolumetricFlowPressurePair != null)
		{
			return DtoVolumetricFlowPressurePair;
		}
		if (dtoType == typeof(DtoTableCellStyle) && (object?)DtoTableCellStyle != null)
		{
			return DtoTableCellStyle;
		}
		if (dtoType == typeof(DtoTableCellStyleOverride) && (object?)DtoTableCellStyleOverride != null)
		{
			return DtoTableCellStyleOverride;
		}
		// This test does not check dtoType, so it runs for any type that found no set dedicated
		// member. The deserialized result depends on FallbackBytes having been produced by Pack
		// for that same dtoType.
		if (FallbackBytes is not null)
		{
			// Deserialization goes through the same helper that Pack used to serialize, so the
			// type passed here must match the one given to Pack. The helper's behaviour on bytes
			// written for a different type is not visible here.
			return PayloadSerializationForGeneratorContract.Deserialize(FallbackBytes, dtoType);
		}
		// Reached when neither the member for dtoType nor FallbackBytes is set. This covers a type
		// mismatch between Pack and Unpack, a null string or byte array that was packed, and a
		// payload with no fields at all. The message names the full type so the failing call can
		// be traced.
		throw new System.InvalidOperationException(
			$"Payload contains no value for DtoType '{dtoType.FullName}'. Rebuild the project after updating Eldeza.Api.Repository if this is a new type.");
	}
}
