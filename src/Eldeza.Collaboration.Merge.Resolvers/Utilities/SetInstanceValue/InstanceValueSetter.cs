/*
 * Writes an object as a typed instance value by casting it to TValue and passing it to
 * SetInstanceValue.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetInstanceValue;

internal sealed class InstanceValueSetter<TValue> : IInstanceValueSetter
{
    #region IInstanceValueSetter Members

    public Type ValueType => typeof(TValue);

    public void Set(IDataProviderWriteAccess writeAccess, InstanceFieldId fieldId, object value)
    {
        Guard.ThrowIf.Argument.IsNull(writeAccess);
        Guard.ThrowIf.Argument.IsNull(value);

        // A value of another runtime type throws InvalidCastException here. For example, a boxed
        // int fails when TValue is long.
        writeAccess.SetInstanceValue(fieldId, (TValue) value);
    }

    #endregion
}
