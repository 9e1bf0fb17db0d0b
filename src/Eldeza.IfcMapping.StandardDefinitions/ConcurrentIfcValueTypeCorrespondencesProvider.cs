/*
 * Builds, per IFC version, the set of pairings between each type definition and each IFC data type
 * its value type may map to, flagging the pairing that matches that value type's default IFC type.
 * Type definitions come from the type definition schema, and allowed IFC types from the
 * types-by-value-type schema. The result for a version is built on first request and cached in a
 * concurrent dictionary. Later calls read the full set or look up by type definition and IFC type.
 */
using System.Linq;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

using Eldeza.IfcMapping.Visualization;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

using Eldeza.ModelsRepository.DataProvider;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using IfcVersion = Eldeza.ModelsRepository.DataProvider.IfcVersion;

namespace Eldeza.IfcMapping.StandardDefinitions;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class	ConcurrentIfcValueTypeCorrespondencesProvider : IConcurrentIfcValueTypeCorrespondencesProvider
{
	private readonly IConcurrentTypeDefinitionSchema				_typeDefinitionSchema;
	private readonly IConcurrentIfcTypesByValueTypeSchema			_ifcTypesByValueTypeSchema;

	/// <summary>
	/// Filled lazily, one entry per requested version; entries are never removed or rebuilt.
	/// </summary>
	private readonly ConcurrentDictionary<IfcVersion, VersionCorrespondences>
		_correspondencesByVersion = new ConcurrentDictionary<IfcVersion, VersionCorrespondences>();

	public	ConcurrentIfcValueTypeCorrespondencesProvider	(	IConcurrentTypeDefinitionSchema			typeDefinitionSchema,
																IConcurrentIfcTypesByValueTypeSchema	ifcTypesByValueTypeSchema )
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
		Guard.ThrowIf.Argument.IsNull(ifcTypesByValueTypeSchema);

		this._typeDefinitionSchema = typeDefinitionSchema;
		this._ifcTypesByValueTypeSchema = ifcTypesByValueTypeSchema;
	}

	public	ConstantSet<IfcValueTypeCorrespondence>	GetCorrespondences (IfcVersion schemaVersion)
	{
		return this.GetVersionCorrespondences(schemaVersion).Correspondences;
	}

	/// <summary>
	/// Delegates to the cached tables for the version, building them first if needed.
	/// </summary>
	public	bool	TryGetCorrespondence (	IfcVersion					schemaVersion,
											TypeDefinitionId			typeDefinitionId,
											IfcTypeInfo					ifcDataType,
											[MaybeNullWhen(false)]
											out IfcValueTypeCorrespondence	correspondence )
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitionId);

		return this.GetVersionCorrespondences(schemaVersion).TryGetCorrespondence(typeDefinitionId, ifcDataType, out correspondence);
	}

	public	bool	TryGetDefaultCorrespondence (	IfcVersion							schemaVersion,
													TypeDefinitionId					typeDefinitionId,
													[MaybeNullWhen(false)]
													out IfcValueTypeCorrespondence			correspondence )
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitionId);

		return this.GetVersionCorrespondences(schemaVersion).TryGetDefaultCorrespondence(typeDefinitionId, out correspondence);
	}

	/// <summary>
	/// Under a race, GetOrAdd may run the factory more than once, but only one result is stored and
	/// returned to all callers. The state-argument overload passes this instead of capturing it in
	/// a closure.
	/// </summary>
	private	VersionCorrespondences	GetVersionCorrespondences (IfcVersion schemaVersion)
	{
		return this._correspondencesByVersion
				.GetOrAdd(schemaVersion, (version, provider) => provider.CreateVersionCorrespondences(version), this);
	}

	/// <summary>
	/// Walks every type definition and, where its value type has IFC types for this version, adds
	/// one correspondence per allowed IFC type.
	/// </summary>
	private	VersionCorrespondences	CreateVersionCorrespondences (IfcVersion schemaVersion)
	{
		Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IfcValueTypeCorrespondence>.Builder	correspondences =
				Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<IfcValueTypeCorrespondence>(0);

		foreach ( ITypeDefinition typeDefinition in this._typeDefinitionSchema.TypeDefinitions )
		{
			// Type definitions whose value type has no mapping for this version contribute
			// nothing.
			if ( this._ifcTypesByValueTypeSchema.TryGetIfcTypes(schemaVersion, typeDefinition.ValueType, out IfcTypesOfValueType? ifcTypes) )
			{
				// A value type allowing three IFC types yields three correspondences. Only the one
				// equal to the entry's default is flagged as default.
				foreach ( IfcTypeInfo ifcDataType in ifcTypes.IfcTypes )
				{
					correspondences.Add
					(	new IfcValueTypeCorrespondence
						(	new IfcMappingEldezaPropertyTypeInfo
							(	typeDefinition.TypeDefinitionId,
								typeDefinition.LocalizedName,
								ifcDataType
							),
							ifcDataType,
							ifcTypes.Default.Equals(ifcDataType)
						)
					);
				}
			}
		}

		// MoveToConstant hands the builder's contents to a write-protected list, which feeds both
		// the set and the per-definition index.
		return new VersionCorrespondences(correspondences.MoveToConstant());
	}

	private sealed partial class	VersionCorrespondences
	{
		/// <summary>
		/// Requires an initialized list; the guard rejects a default-valued struct.
		/// </summary>
		public	VersionCorrespondences (Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IfcValueTypeCorrespondence> correspondences)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(correspondences.IsValid);

			this.Correspondences = correspondences.ToConstantSet();

			// Groups by type definition id so each definition's correspondences can be found
			// without scanning the whole set.
			this._correspondencesByTypeDefinition =
					correspondences.AsReadOnly().GroupBy(correspondence => correspondence.EldezaPropertyType.TypeDefinitionId)
							.ToConstantDictionary
							(	group => group.Key,
								group => new TypeDefinitionCorrespondences(group.ToConstantList())
							);
		}

		public ConstantSet<IfcValueTypeCorrespondence>	Correspondences { get; }

		private readonly Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<TypeDefinitionId, TypeDefinitionCorrespondences>
			_correspondencesByTypeDefinition;
	}

	/// <summary>
	/// Holds one type definition's correspondences. Each group must contain exactly one default:
	/// Single throws InvalidOperationException if none or several are flagged.
	/// </summary>
	private sealed class	TypeDefinitionCorrespondences
	{
		public	TypeDefinitionCorrespondences (Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IfcValueTypeCorrespondence> correspondences)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(correspondences.IsValid);

			this.Default = correspondences.AsReadOnly().Single(correspondence => correspondence.IsDefault);

			// Keyed by IFC data type, for the lookup of a specific pairing.
			this.ByIfcDataType = correspondences.ToConstantDictionary(correspondence => correspondence.IfcType);
		}

		public IfcValueTypeCorrespondence							Default				{ get; }

		public Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<IfcTypeInfo, IfcValueTypeCorrespondence>
																	ByIfcDataType		{ get; }
	}
}
