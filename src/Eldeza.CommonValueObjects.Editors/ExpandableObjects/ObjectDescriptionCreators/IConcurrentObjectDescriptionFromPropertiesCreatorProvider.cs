namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators
{
    /// <summary>
    /// A provider to give the appropriate <see cref="IConcurrentObjectDescriptionFromPropertiesCreator"/>
    /// according to the <see cref="PropertyDescriptionObjectBase"/> of the object.
    /// </summary>
    public interface IConcurrentObjectDescriptionFromPropertiesCreatorProvider
    {
        /// <summary>
        /// Retrieve appropriate <see cref="IConcurrentObjectDescriptionFromPropertiesCreator"/> object.
        /// </summary>
        IConcurrentObjectDescriptionFromPropertiesCreator Provide(PropertyDescriptionObjectBase propertyDescriptionObjectType);
    }
}
