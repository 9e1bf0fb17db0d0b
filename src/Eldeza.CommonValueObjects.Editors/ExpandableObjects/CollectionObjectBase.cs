using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    /// <summary>
    /// <para>
    /// Base class for objects that wrap a single element of a collection.
    /// </para>
    /// <para>
    /// It contains a default constructor.
    /// </para>
    /// <para>
    /// It inherits its properties from
    /// <see cref="PropertyDescriptionObjectBase" />
    /// and implements interface <see cref="ICollectionElementValueProvider{TCollectionElement}"/>.
    /// </para>
    /// </summary>
    /// <typeparam name="TCollectionElement">Type of the wrapped collection element.</typeparam>
    public abstract class CollectionObjectBase<TCollectionElement> :
        PropertyDescriptionObjectBase,        
        ICollectionElementValueProvider<TCollectionElement>
    {
        /// <summary>
        /// <inheritdoc cref="ICollectionElementValueProvider{TCollectionElement}.GetValue"/>
        /// </summary>
        /// <returns>
        /// <inheritdoc cref="ICollectionElementValueProvider{TCollectionElement}.GetValue"/>
        /// </returns>
        public abstract TCollectionElement GetValue();

        /// <summary>
        /// Initializes an instance of <see cref="CollectionObjectBase{TCollectionElement}"/>
        /// </summary>
        protected CollectionObjectBase(){}
    }
}
