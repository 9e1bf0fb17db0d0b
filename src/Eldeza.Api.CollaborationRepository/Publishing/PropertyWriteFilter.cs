/*
 * Tells the publishers whether a property write can be skipped. Differing value types always count
 * as changed. Only when the types match is the evaluated repository value compared using the write
 * comparer provider.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.Model;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
    internal sealed class PropertyWriteFilter : IPropertyWriteFilter
    {
        private readonly IExchangeValueComparerProvider _writeComparers;

        public PropertyWriteFilter(IExchangeValueComparerProvider writeComparers)
        {
            ThrowIf.Argument.IsNull(writeComparers, nameof(writeComparers));
            _writeComparers = writeComparers;
        }

        public bool IsValueUnchanged(IExchangePropertyValue exchangeValue, IPropertyInstance propertyInstance)
        {
            ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
            ThrowIf.Argument.IsNull(propertyInstance, nameof(propertyInstance));

            // Example: equal numbers stored under different value types still return false, so the
            // property is rewritten.
            if (exchangeValue.ValueType != propertyInstance.ValueType)
            {
                return false;
            }

            return _writeComparers.AreEqual(exchangeValue, propertyInstance.ToReadOnly().Evaluate().Value);
        }
    }
}
