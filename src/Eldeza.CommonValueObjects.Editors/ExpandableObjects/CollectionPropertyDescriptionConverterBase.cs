/*
 * Turns a property that holds a sequence into a collection-editing property description, showing
 * each element through a wrapper that the derived class builds. Convert gives the collection
 * controller three callbacks. The first rereads the property's current sequence and wraps every
 * element. The second wraps a freshly created default element when one is added. The third builds
 * an object description for a wrapper using CategoryOrder. Derived classes supply only the default
 * element and the wrapper factory.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.PropertyPage.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    internal abstract class CollectionPropertyDescriptionConverterBase<
                                                                       TOriginalCollectionElement,
                                                                       TCollectionElementWrapper
                                                                       > :
        PropertyDescriptionConverterBase<IEnumerable<TOriginalCollectionElement>>
        where TCollectionElementWrapper : CollectionObjectBase<TOriginalCollectionElement>,
                                         ICollectionElementValueProvider<TOriginalCollectionElement>
    {
        protected abstract TOriginalCollectionElement CreateDefaultCollectionElement();
        protected abstract TCollectionElementWrapper CreateCollectionObjectWrapper
            (TOriginalCollectionElement collectionElement);

        protected  CollectionPropertyDescriptionConverterBase
            (
            IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider
            ): base(objectDescriptionCreatorProvider)
        {
            Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
        }

        public override IPropertyDescription Convert(IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            // The controller built below is applied to the original propertyDescription and built
            // into a CollectionModifierPropertyDescription.
            return PropertyDescriptionBuilderExtensions.SetAndBuildPropertyDescription<CollectionModifierPropertyDescription<TOriginalCollectionElement, TCollectionElementWrapper>>
                (
                PropertyDescription.CollectionController
                    .New<TOriginalCollectionElement, TCollectionElementWrapper>
                    (
                    propertyDescription,
                    () =>
                        {
                            // Evaluated on each call, so the wrapper list reflects the property
                            // value at that moment. A null value yields null rather than an empty
                            // list.
                            List<TOriginalCollectionElement>? collection = GetPropertyDescriptionValue(propertyDescription);
                            return collection?.Select(CreateCollectionObjectWrapper)
                                              .ToList();
                        },
                    () => CreateCollectionObjectWrapper(CreateDefaultCollectionElement()),
                    o => ObjectDescriptionCreatorProvider.Provide(o)
                                    .Create(propertyDescription, o, CategoryOrder),
                    ObjectType
                    ),
                    propertyDescription
                );
        }

        private static List<TOriginalCollectionElement>? GetPropertyDescriptionValue(IPropertyDescription propertyDescription)
        {
            // The cast throws InvalidCastException if the stored value is not a sequence of the
            // element type.
            IEnumerable<TOriginalCollectionElement>? value =
                (IEnumerable<TOriginalCollectionElement>?)propertyDescription.GetValue();

            if(value is null)
                return null;

            // ToList enumerates the sequence once and snapshots it, so wrapping the elements
            // afterwards does not enumerate the property value again.
            return value.ToList();
        }
    }
}
