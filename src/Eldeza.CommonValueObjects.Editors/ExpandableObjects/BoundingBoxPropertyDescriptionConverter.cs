/*
 * Registers BoundingBox3D values for expandable editing by wrapping each one in a
 * BoundingBoxObject. It orders the property categories so that the Min position group comes before
 * the Max position group.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    [CompositePropertyDescriptionConverter()]
    internal sealed class BoundingBoxPropertyDescriptionConverter :
        SinglePropertyDescriptionConverterBaseStruct<BoundingBox3D>
    {
        public BoundingBoxPropertyDescriptionConverter
                                            (
                                            IConcurrentObjectDescriptionFromPropertiesCreatorProvider
                                                objectDescriptionCreatorProvider
                                            ) :
            base(objectDescriptionCreatorProvider)
        {
            Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
        }

        /// <summary>
        /// Lower numbers sort first: Min position is 0 and Max position is 1. A new dictionary is
        /// built on every read of this property.
        /// </summary>
        protected override IReadOnlyDictionary<string, int> CategoryOrder
            => new Dictionary<string, int>
            {
                { Strings.MinPosition, 0},
                { Strings.MaxPosition, 1},
            };

        protected override PropertyDescriptionObjectBase CreatePropertyDescriptionObject(IPropertyDescription propertyDescription,
                                                    BoundingBox3D? propertyDescriptionObject)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            // The nullable box is passed through unchanged; BoundingBoxObject handles the
            // missing-box case in its own getters and setters.
            return new BoundingBoxObject(propertyDescription, propertyDescriptionObject);
        }
    }
}
