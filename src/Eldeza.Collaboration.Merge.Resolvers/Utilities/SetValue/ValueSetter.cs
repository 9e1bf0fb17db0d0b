/*
 * Writes a field value of an object by casting the boxed value to TValue and passing it, with the
 * object and field ids, to SetValue.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetValue;

internal sealed class ValueSetter<TValue> : IValueSetter
{
    #region IValueSetter Members

    public Type ValueType => typeof(TValue);

    public void Set(IDataProviderWriteAccess writeAccess, RepositoryObjectId objectId,
        DataValueFieldId fieldId, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(objectId);
        Guard.ThrowIf.Argument.IsNull(writeAccess);

        // A value whose runtime type is not TValue throws InvalidCastException before anything is
        // written.
        writeAccess.SetValue(objectId, fieldId, (TValue) value);
    }

    #endregion
}
