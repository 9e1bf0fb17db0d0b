/*
 * Schema contract that enumerates data descriptors, looks one up by data type id or by interface
 * Type, and returns the set of data ids for a key type.
 */
using System;
using System.Collections.Generic;

using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataProvider;

public interface IConcurrentRepositoryDataSchema
{
    IEnumerable<IDataDescriptor>      DataDescriptors { get; }

    IDataDescriptor                   GetData(DataTypeId    typeId);
    IDataDescriptor                   GetData(Type                ifaceType);
    ConstantSet<DataTypeId> GetDataIdsOfType(Type         keyType);
}
