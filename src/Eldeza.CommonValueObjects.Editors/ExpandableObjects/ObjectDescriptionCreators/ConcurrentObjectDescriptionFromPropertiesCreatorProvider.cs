/*
 * Picks the description creator that matches a property object. At construction it indexes the
 * injected creators by the object type each one declares. Provide then looks up the exact runtime
 * type of the object it is given.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentObjectDescriptionFromPropertiesCreatorProvider : IConcurrentObjectDescriptionFromPropertiesCreatorProvider
{
	private readonly IReadOnlyDictionary<Type, IConcurrentObjectDescriptionFromPropertiesCreator> _objectDescriptionFromPropertiesCreators;

	public ConcurrentObjectDescriptionFromPropertiesCreatorProvider(IReadOnlyList<IConcurrentObjectDescriptionFromPropertiesCreator> objectDescriptionFromPropertiesCreators)
	{
		Guard.ThrowIf.Argument.IsNull(objectDescriptionFromPropertiesCreators, "objectDescriptionFromPropertiesCreators");
		// ToDictionary throws ArgumentException if two creators declare the same object type, so
		// each type may have only one creator.
		_objectDescriptionFromPropertiesCreators = objectDescriptionFromPropertiesCreators.ToDictionary((IConcurrentObjectDescriptionFromPropertiesCreator c) => c.PropertyDescriptionObjectType);
	}

	public IConcurrentObjectDescriptionFromPropertiesCreator Provide(PropertyDescriptionObjectBase propertyDescriptionObject)
	{
		Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, "propertyDescriptionObject");
		// The lookup uses the exact runtime type, so a subclass of a registered type finds no
		// match. An unregistered type makes the indexer throw KeyNotFoundException.
		Type key = propertyDescriptionObject.GetType();
		return _objectDescriptionFromPropertiesCreators[key];
	}
}
