/*
 * Pairs an exchange property container with two value maps, one over its key properties and one
 * over its other properties, both built in the constructor. Subclasses decide what counts as
 * mapped.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal abstract class BaseMap<T> : IBaseMap
    where T : IReadOnlyExchangePropertyContainer
{
    protected BaseMap(T propertyContainer)
    {
        Guard.ThrowIf.Argument.IsNull(propertyContainer);

        KeyPropertiesMap = new KeyPropertyValuesMap(propertyContainer.KeyProperties);
        PropertiesMap = new PropertyValuesMap(propertyContainer.Properties);
    }

    public KeyPropertyValuesMap KeyPropertiesMap { get; }

    public PropertyValuesMap PropertiesMap { get; }

    public abstract bool IsMapped { get; }

    /// <summary>
    /// Clears both value maps; overrides call this first and then drop their own links.
    /// </summary>
    public virtual void ResetMap()
    {
        KeyPropertiesMap.ResetMap();
        PropertiesMap.ResetMap();
    }
}
