/*
 * Maps a CLR value type to the IFC types allowed for it in a given IFC version, with one of them
 * as the default. It unwraps the two wrapper generics and looks up the type by its full name in
 * tables built lazily from the IfcTypesByValueType snapshot. Each instance reads the snapshot
 * once, on its first lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

using Eldeza.CommonValueObjects;

using Eldeza.ModelsRepository.DataProvider;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.IfcMapping.StandardDefinitions;

[Localizable(false)]
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class	ConcurrentIfcTypesByValueTypeSchema : IConcurrentIfcTypesByValueTypeSchema
{
	/// <summary>
	/// Returns false, with null output, when the type has no full name or no entry exists for that
	/// version.
	/// </summary>
	public	bool	TryGetIfcTypes (	IfcVersion				schemaVersion,
										Type					valueType,
										[MaybeNullWhen(false)]
										out IfcTypesOfValueType	ifcTypes )
	{
		Guard.ThrowIf.Argument.IsNull(valueType);

		// Wrapped types are looked up by their inner type. For example,
		// NullableWrapperOfStruct<Int32> is looked up under "System.Int32".
		String?	valueTypeFullName = ConcurrentIfcTypesByValueTypeSchema.UnwrapNullable(valueType).FullName;

		// Type.FullName can be null, for example for a generic type parameter, so such types count
		// as having no mapping.
		if ( valueTypeFullName == null )
		{
			ifcTypes = null;

			return false;
		}

		return this._ifcTypesByValueTypeFullName.Value[schemaVersion].TryGetValue(valueTypeFullName, out ifcTypes);
	}

	/// <summary>
	/// Only the two wrapper generic definitions are unwrapped. Any other generic type, including
	/// System.Nullable&lt;T&gt;, is returned unchanged. Single takes the wrapper's one type
	/// argument.
	/// </summary>
	private static Type	UnwrapNullable (Type valueType)
	{
		if ( !valueType.IsGenericType )
		{
			return valueType;
		}

		Type	genericTypeDefinition = valueType.GetGenericTypeDefinition();

		return
				genericTypeDefinition != typeof(NullableWrapperOfStruct<>) &&
						genericTypeDefinition != typeof(NullableWrapperOfClass<>) ? valueType :
						valueType.GetGenericArguments().Single();
	}

	/// <summary>
	/// Builds each entry's default and its list of allowed types as IfcTypeInfo values from the
	/// DTO's type names, keyed by version and then by value-type full name.
	/// </summary>
	private static Dictionary<IfcVersion, Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<String, IfcTypesOfValueType>>
			ReadIfcTypesByValueTypeFullName ()
	{
		return IfcSchemaSnapshotFiles.ReadIfcTypesByValueType().ToDictionary
				(	versionPair => versionPair.Key,
					versionPair => versionPair.Value.ToConstantDictionary
					(	pair => pair.Key,
						pair => new IfcTypesOfValueType
						(	new IfcTypeInfo(pair.Value.Default),
							pair.Value.IfcTypes.ToConstantList(ifcTypeName => new IfcTypeInfo(ifcTypeName))
						)
					)
				);
	}

	/// <summary>
	/// The static builder is passed as the Lazy factory, so construction stays cheap and the file
	/// is read on the first TryGetIfcTypes.
	/// </summary>
	private readonly Lazy<Dictionary<IfcVersion, Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<String, IfcTypesOfValueType>>>
		_ifcTypesByValueTypeFullName =
				new Lazy<Dictionary<IfcVersion, Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<String, IfcTypesOfValueType>>>
						(ConcurrentIfcTypesByValueTypeSchema.ReadIfcTypesByValueTypeFullName);
}
