/*
 * Defines a generic creator that turns an object id, a value field id and an untyped value into
 * SetValueOperation<T>.
 */
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Eldeza.Collaboration.Serialization.Protocol;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Concurrent;
using Eldeza.Collaboration.Core;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Serialization.OperationSerializers
{
    internal sealed class SetValueOperationCreator<T> : ISetValueOperationCreator
    {
        public SetValueOperation CreateOperation(RepositoryObjectId objectId, DataValueFieldId fieldId, object newValue)
        {
            ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // The cast throws InvalidCastException if newValue cannot be cast to T. For a value
            // type T, the boxed value must be exactly T.
            return new SetValueOperation<T>(objectId, fieldId, (T)newValue);
        }
    }
}
