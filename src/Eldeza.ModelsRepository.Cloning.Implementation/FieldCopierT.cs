/*
 * Copies a single value field of type T from a source reflection to a destination reflection,
 * writing only when the two values differ under EqualityComparer<T>.Default.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Cloning.Implementation
{
    internal sealed class FieldCopierT<T> : IFieldCopier
    {
        public void CopyValueField(
            IReadOnlyRepositoryObjectReflection source,
            IRepositoryObjectReflection destination,
            DataValueFieldId fieldId)
        {
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            ThrowIf.Argument.IsNull(destination, nameof(destination));
            ThrowIf.Argument.IsNull(source, nameof(source));

            // For example, with T as string, a source "A" and a destination "A" skip the write,
            // while a null source and a destination "A" lead to SetValue with null.
            var destinationValue = destination.GetValue<T>(fieldId);
            var sourceValue = source.GetValue<T>(fieldId);

            // Skipping equal values avoids a needless write. Null values are compared without
            // calling Equals on them.
            if (EqualityComparer<T>.Default.Equals(sourceValue, destinationValue)) {
                return;
            }

            destination.SetValue(fieldId, sourceValue);
        }
    }
}
