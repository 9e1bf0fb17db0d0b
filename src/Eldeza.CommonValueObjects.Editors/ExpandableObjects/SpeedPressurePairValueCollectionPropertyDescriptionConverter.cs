/*
 * Connects SpeedPressurePair to the generic collection property editor. It supplies a default
 * element of zero speed and zero pressure, and wraps each element in a
 * SpeedPressurePairCollectionObject so that speed and pressure can be edited separately.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.HVAC.ValueObjects;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// Represents speed pressure pair value collection property description converter.
    /// </summary>
    [CompositePropertyDescriptionConverter]
    internal sealed class SpeedPressurePairValueCollectionPropertyDescriptionConverter :
        CollectionPropertyDescriptionConverterBase<SpeedPressurePair, SpeedPressurePairCollectionObject>
    {
        public SpeedPressurePairValueCollectionPropertyDescriptionConverter(
            IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) : 
            base(objectDescriptionCreatorProvider)
        {
            Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
        }

        /// <summary>
        /// The default element is built from Speed.Zero and Pressure.Zero, so a fresh entry reads
        /// as speed 0 with pressure 0.
        /// </summary>
        protected override SpeedPressurePair CreateDefaultCollectionElement() =>
            new(Speed.Zero, Pressure.Zero);

        protected override SpeedPressurePairCollectionObject CreateCollectionObjectWrapper(
            SpeedPressurePair collectionElement)
        {
            Guard.ThrowIf.Argument.IsNull(collectionElement, nameof(collectionElement));
            // Each call creates a new wrapper holding the given element; edits made through it
            // replace the wrapper's own pair and are read back through its GetValue.
            return new SpeedPressurePairCollectionObject(collectionElement);
        }
    }
}
