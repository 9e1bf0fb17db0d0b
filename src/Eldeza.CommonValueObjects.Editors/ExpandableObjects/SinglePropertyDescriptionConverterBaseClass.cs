/*
 * Turns a plain property description into an expandable one. It reads the current value and wraps
 * it through the subclass's CreatePropertyDescriptionObject. It asks the provider for a creator
 * that matches the wrapper, and that creator builds the ObjectDescription of child properties. The
 * result keeps the original display name and copies the original's settings. The class and struct
 * variants differ only in their type constraint and how a null value becomes TObject?.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

internal abstract class SinglePropertyDescriptionConverterBaseClass<TObject>
    : PropertyDescriptionConverterBase<TObject>
    where TObject : class
{
    protected abstract PropertyDescriptionObjectBase CreatePropertyDescriptionObject(
        IPropertyDescription propertyDescription,
        TObject? propertyDescriptionObject);

    protected SinglePropertyDescriptionConverterBaseClass(IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) :
        base(objectDescriptionCreatorProvider)
    {
        Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
    }

    public override IPropertyDescription Convert(IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

        var propertyDescriptionValue = propertyDescription.GetValue();
        // A null value stays null; any other value is cast and throws if it is not a TObject.
        TObject? propertyDescriptionObject = propertyDescriptionValue == null
            ? null
            : (TObject)propertyDescriptionValue;
        PropertyDescriptionObjectBase propertyDescriptionObjectWrapper = CreatePropertyDescriptionObject(propertyDescription, propertyDescriptionObject);
        // The creator is chosen from the wrapper instance. CategoryOrder carries the subclass
        // ordering, which is empty by default.
        ObjectDescription objectDescription = ObjectDescriptionCreatorProvider
            .Provide(propertyDescriptionObjectWrapper)
            .Create(propertyDescription, propertyDescriptionObjectWrapper, CategoryOrder);

        // The new expandable description takes on the source's state and bindings through
        // SetAndBuildPropertyDescription.
        return PropertyDescription.Expandable
            .New(propertyDescription.DisplayName, objectDescription)
            .SetAndBuildPropertyDescription(propertyDescription);
    }
}

internal abstract class SinglePropertyDescriptionConverterBaseStruct<TObject>
    : PropertyDescriptionConverterBase<TObject>
    where TObject : struct
{
    protected abstract PropertyDescriptionObjectBase CreatePropertyDescriptionObject(
        IPropertyDescription propertyDescription,
        TObject? propertyDescriptionObject);

    protected SinglePropertyDescriptionConverterBaseStruct(IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) :
        base(objectDescriptionCreatorProvider)
    {
        Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
    }

    public override IPropertyDescription Convert(IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

        var propertyDescriptionValue = propertyDescription.GetValue();
        // A null value becomes an empty Nullable; otherwise the boxed value is unboxed into
        // TObject.
        TObject? propertyDescriptionObject = propertyDescriptionValue == null
            ? null
            : (TObject)propertyDescriptionValue;
        PropertyDescriptionObjectBase propertyDescriptionObjectWrapper = CreatePropertyDescriptionObject(propertyDescription, propertyDescriptionObject);
        // The same wrapper instance is used both to choose the creator and as the object whose
        // properties it describes.
        ObjectDescription objectDescription = ObjectDescriptionCreatorProvider
            .Provide(propertyDescriptionObjectWrapper)
            .Create(propertyDescription, propertyDescriptionObjectWrapper, CategoryOrder);

        return PropertyDescription.Expandable
            .New(propertyDescription.DisplayName, objectDescription)
            .SetAndBuildPropertyDescription(propertyDescription);
    }
}
