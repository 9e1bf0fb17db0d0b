using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Cloning.Implementation
{
    /// <summary>
    /// Copies one value field of type T from source to destination, writing only when the value
    /// differs.
    /// </summary>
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

            var destinationValue = destination.GetValue<T>(fieldId);
            var sourceValue = source.GetValue<T>(fieldId);

            // Skipping equal values avoids a needless write. A null source value throws here,
            // because Equals is called on it.
            if (sourceValue!.Equals(destinationValue)) {
                return;
            }

            destination.SetValue(fieldId, sourceValue);
        }
    }
}
