/*
 * Common root of the composite converters. It stores the creator provider that subclasses use to
 * build child descriptions. It reports the handled type through ObjectType. It offers a category
 * order that is empty unless a subclass overrides it.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

internal abstract class PropertyDescriptionConverterBase<TObject> : ICompositePropertyDescriptionConverter
{
    protected readonly IConcurrentObjectDescriptionFromPropertiesCreatorProvider ObjectDescriptionCreatorProvider;

    public abstract IPropertyDescription Convert(IPropertyDescription propertyDescription);

    protected PropertyDescriptionConverterBase(IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider)
    {
        Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));

        ObjectDescriptionCreatorProvider = objectDescriptionCreatorProvider;
    }

    /// <summary>
    /// Typed by the generic argument, so each subclass advertises the value type it converts
    /// without extra code.
    /// </summary>
    public Type ObjectType => typeof(TObject);

    /// <summary>
    /// A new empty dictionary is returned on each access; subclasses override this to rank
    /// categories in the child description.
    /// </summary>
    protected virtual IReadOnlyDictionary<string, int> CategoryOrder => new Dictionary<string, int>();
}
