/*
 * Shared base for the creators that expand one kind of property object into child property
 * descriptions. Create checks its arguments, casts the object to the creator's own type and passes
 * it to the subclass's BuildPrimitivePropertyDescriptions. It then wraps the result, with the
 * given category order, in an ObjectDescription.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

public abstract class ConcurrentObjectDescriptionFromPropertiesCreatorBase<TPropertyDescriptionObject> : IConcurrentObjectDescriptionFromPropertiesCreator where TPropertyDescriptionObject : PropertyDescriptionObjectBase
{
	public Type PropertyDescriptionObjectType => typeof(TPropertyDescriptionObject);

	/// <summary>
	/// The cast to TPropertyDescriptionObject throws InvalidCastException if the object is not of
	/// that type. The provider avoids this by choosing the creator by runtime type. ToString is
	/// passed as a method group, so the summary text is produced each time it is asked for and
	/// reflects later edits.
	/// </summary>
	public ObjectDescription Create(IPropertyDescription propertyDescription, PropertyDescriptionObjectBase propertyDescriptionObject, IReadOnlyDictionary<string, int> categoryOrder)
	{
		Guard.ThrowIf.Argument.IsNull(propertyDescription, "propertyDescription");
		Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, "propertyDescriptionObject");
		Guard.ThrowIf.Argument.IsNull(categoryOrder, "categoryOrder");
		return new ObjectDescription(BuildPrimitivePropertyDescriptions(propertyDescription, (TPropertyDescriptionObject)propertyDescriptionObject), categoryOrder, null, propertyDescriptionObject.ToString);
	}

	protected abstract IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription, TPropertyDescriptionObject propertyDescriptionObject);
}
