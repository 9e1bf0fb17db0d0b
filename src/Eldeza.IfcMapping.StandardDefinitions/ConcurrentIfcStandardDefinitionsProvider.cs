/*
 * Routes requests for schema definitions (classes, standard properties and property type
 * constraints) to the version-specific provider that matches the requested schema version. The
 * constructor indexes the injected providers by their SchemaVersion once. Each Try method then
 * looks the version up in that index and returns false, with a default or null out value, when no
 * provider covers it.
 */
using System.Collections.Generic;

using Eldeza.IfcMapping.Visualization;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

using Eldeza.ModelsRepository.DataProvider;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using IfcVersion = Eldeza.ModelsRepository.DataProvider.IfcVersion;

namespace Eldeza.IfcMapping.StandardDefinitions;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class	ConcurrentIfcStandardDefinitionsProvider : IConcurrentIfcStandardDefinitionsProvider
{
	/// <summary>
	/// Keyed by each provider's SchemaVersion, so every schema version is meant to have exactly one
	/// version-specific provider in the injected list.
	/// </summary>
	private readonly Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<IfcVersion, IVersionSpecificIfcDefinitionsProvider>	_ifcStandardDefinitionsProviders;

	public	ConcurrentIfcStandardDefinitionsProvider (IReadOnlyList<IVersionSpecificIfcDefinitionsProvider> ifcStandardDefinitionsProviders)
	{
		// A null list is rejected here, before the keyed dictionary is built from it.
		Guard.ThrowIf.Argument.IsNull(ifcStandardDefinitionsProviders);

		this._ifcStandardDefinitionsProviders =
				ifcStandardDefinitionsProviders.ToConstantDictionary(provider => provider.SchemaVersion);
	}

	public	bool	TryGetIfcClasses (IfcVersion schemaVersion, out ConstantDictionary<IfcObjectClass, IfcClassInfo> classes)
	{
		if (!this._ifcStandardDefinitionsProviders.TryGetValue(schemaVersion, out IVersionSpecificIfcDefinitionsProvider? provider))
		{
			// On a false result the out value is only the default, so callers must check the
			// return value before using classes.
			classes = default;
			return false;
		}

		classes = provider.Classes;
		return true;
	}

	public	bool	TryGetStandardIfcProperties (IfcVersion schemaVersion, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out StandardIfcProperties properties)
	{
		if (!this._ifcStandardDefinitionsProviders.TryGetValue(schemaVersion, out IVersionSpecificIfcDefinitionsProvider? provider))
		{
			properties = null;
			return false;
		}

		properties = provider.StandardProperties;
		return true;
	}

	public	bool	TryGetIfcTypeConstraint (IfcVersion schemaVersion, IfcPropertyInfo property, out IfcTypeInfo typeConstraint)
	{
		// Unknown versions return false before the property is looked at.
		if (!this._ifcStandardDefinitionsProviders.TryGetValue(schemaVersion, out IVersionSpecificIfcDefinitionsProvider? provider))
		{
			typeConstraint = default;
			return false;
		}

		// Here false means the version is known but its provider has no constraint entry for this
		// property; callers get the same false as for an unknown version and cannot tell the two
		// apart.
		return provider.PropertyTypeConstraints.TryGetValue(property, out typeConstraint);
	}
}
