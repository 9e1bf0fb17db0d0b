using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties
{
    /// <summary>
    /// Runtime thread-safe провайдер для custom-валюидаторов связанных со значением field-а, но связывающих установку значения с поведением изменения
    /// других свойств субъекта, к которому относится значение свойства
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentCustomPropertyInstanceValueSetterProvider : IConcurrentCustomPropertyInstanceValueSetterProvider
    {
        /// <summary>
        /// Keyed by field id; one setter per field, and concurrent readers and writers need no
        /// outside lock.
        /// </summary>
        private readonly ConcurrentDictionary<InstanceFieldId, ICustomPropertyInstanceValueSetter> _valueSetters = new();

        public bool TryGetCustomValueSetter(InstanceFieldId fieldId, [MaybeNullWhen(false)]out ICustomPropertyInstanceValueSetter valueSetter)
        {
            return _valueSetters.TryGetValue(fieldId, out valueSetter);
        }

        public void SetCustomValueSetter(InstanceFieldId fieldId, ICustomPropertyInstanceValueSetter valueSetter)
        {
            Guard.ThrowIf.Argument.IsNull(valueSetter, nameof(valueSetter));
            // Indexer assignment replaces any setter already registered for the field, so the last
            // call wins rather than throwing on a duplicate.
            _valueSetters[fieldId] = valueSetter;
        }
    }
}
