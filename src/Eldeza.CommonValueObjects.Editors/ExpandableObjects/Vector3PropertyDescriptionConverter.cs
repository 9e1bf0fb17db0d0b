/*
 * Connects nullable Vector3 properties to the expandable editor. Each value, including null, is
 * wrapped in a new Vector3Object together with its property description.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// Represents vector 3 property description converter.
    /// </summary>
    [CompositePropertyDescriptionConverter]
    internal sealed class Vector3PropertyDescriptionConverter :
        SinglePropertyDescriptionConverterBaseStruct<Vector3>
    {
        public Vector3PropertyDescriptionConverter(
            IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) : 
            base(objectDescriptionCreatorProvider)
        {
            Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
        }

        /// <inheritdoc />
        protected override PropertyDescriptionObjectBase CreatePropertyDescriptionObject(
            IPropertyDescription propertyDescription,
            Vector3? propertyDescriptionObject)
        {
            // Only the description is checked; a null vector is passed on unchanged to
            // Vector3Object.
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            return new Vector3Object(propertyDescription, propertyDescriptionObject);
        }
    }
}
