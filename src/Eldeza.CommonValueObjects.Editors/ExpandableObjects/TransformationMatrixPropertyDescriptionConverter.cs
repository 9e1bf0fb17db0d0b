/*
 * Lets the property editor show a TransformationMatrix as an expandable property. It wraps each
 * matrix in a new TransformableObject and gives that object's property categories a fixed order,
 * with coordinates ranked before rotation.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects;
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// Represents transformation matrix property description converter.
    /// </summary>
    [CompositePropertyDescriptionConverter]
    internal sealed class TransformationMatrixPropertyDescriptionConverter :
        SinglePropertyDescriptionConverterBaseClass<TransformationMatrix>
    {
        public TransformationMatrixPropertyDescriptionConverter(
            IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) : 
            base(objectDescriptionCreatorProvider)
        {
            Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
        }

        /// <inheritdoc />
        protected override IReadOnlyDictionary<string, int> CategoryOrder => new Dictionary<string, int>
        {
            { Strings.Coordinates, 0 },
            { Strings.Rotation, 1 },
        };

        /// <inheritdoc />
        protected override PropertyDescriptionObjectBase CreatePropertyDescriptionObject(
            IPropertyDescription propertyDescription, TransformationMatrix propertyDescriptionObject)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            // Each call creates a new TransformableObject holding this description and the matrix
            // as given; the object's setters then act on the matrix through its base class.
            return new TransformableObject(propertyDescription, propertyDescriptionObject);
        }
    }
}
