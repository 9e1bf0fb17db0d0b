namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators

{
    using System;
    using System.Collections.Generic;

    using Eldeza.PropertyPage.Interfaces;


    /// <summary>
    /// Defines the interface of a component, returning <see cref="ObjectDescription"/> object
    /// that describes the behavior of a <see cref="PropertyDescriptionObjectBase"/>.
    /// In addition, the interface forces the inheritors to implement concurrently safe code.
    /// </summary>
    /// <remarks>It is not necessarily for all components of <see cref="PropertyDescriptionObjectBase"/> types
    /// to be safe from concurrent accessing, because some do not use internal properties.
    /// Other ones accept input as a parameter of the method, so the object creator does have any state.
    /// This interface/functionality is for those who manage internal state. (e.g., the VelocityColorTable).</remarks>
    public interface IConcurrentObjectDescriptionFromPropertiesCreator
    {
        /// <summary>
        /// Gets the property's subject type.
        /// </summary>
        Type PropertyDescriptionObjectType { get; }


        /// <summary>
        /// This method has an important role to create the right <see cref="FrameworkElement">user control</see>,
        /// with data binding to the main object, for editing sub-object as a sub-panel in the Property Panel.
        /// </summary>
        /// <param name="propertyDescription">Gets the <see cref="IPropertyDescription"/> for binding.</param>
        /// <param name="propertyDescriptionObject">Gets the object related to the given <paramref name="propertyDescription"/>.</param>
        /// <param name="categoryOrder">Gets the Dictionary mapping between unlocalized category name and its relative order (number).
        /// Normally the order has a step of 1000.
        /// For example {"Level of detail" -> 1000, "Geometry" -> 2000, ...}.</param>
        /// <returns>An initialized <see cref="ObjectDescription"/> object
        /// that describes the user interface to edit the <see cref="PropertyDescriptionObjectBase"/> related to the given one.
        /// </returns>
        ObjectDescription Create(IPropertyDescription propertyDescription,
                                 PropertyDescriptionObjectBase propertyDescriptionObject,
                                 IReadOnlyDictionary<string, int> categoryOrder);
    }
}
