/*
 * Describes one repository data type through four generic arguments: the implementation, its
 * data-fields class, and its write and read interfaces. The constructor wraps the name in a
 * DataTypeId, creates one TObjectData through its parameterless constructor, and copies that
 * instance's five field lists into properties, so each list is read once per descriptor.
 * GetInterface turns a DataIfaceType into the matching interface type.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common;
using Prisarix.Common.Extensions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Implementation.DataSchema
{
    public sealed class DataDescriptor<TObject, TObjectData, TWriteIface, TReadIface>
            : IDataDescriptor<TObject, TObjectData, TWriteIface, TReadIface>
        where TObject : IRepositoryObject<TObjectData>, TWriteIface, TReadIface
        where TObjectData : class, IDataFields, new()
        where TWriteIface : IReadWriteRepositoryObject
        where TReadIface : IReadOnlyRepositoryObject
    {
        public TObjectData Data { get; }

        public DataDescriptor(string dataId)
        {
            Guard.ThrowIf.Argument.IsNull(dataId, nameof(dataId));

            DataTypeId = new DataTypeId(dataId);
            // This instance is kept in Data and is the single source of all five field lists
            // below.
            Data = new TObjectData();

            ValueFields = Data.ValueFields;
            OwnershipFields = Data.OwnershipFields;
            ReferenceFields = Data.ReferenceFields;
            ReferenceCollectionFields = Data.ReferenceCollectionFields;
            ReferenceDictionaryFields = Data.ReferenceDictionaryFields;
        }

        public DataTypeId DataTypeId { get; }

        public Type WriteIfaceType => typeof(TWriteIface);

        public Type ReadIfaceType => typeof(TReadIface);

        public Type ImplType => typeof(TObject);

        public IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; }

        public IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; }

        public IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; }

        public IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; }

        public IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; }

        /// <summary>
        /// Any value other than ReadIface or WriteIface throws ArgumentOutOfRangeException.
        /// </summary>
        public Type GetInterface(DataIfaceType ifaceType)
        {
            switch (ifaceType)
            {
                case DataIfaceType.ReadIface:
                    return ReadIfaceType;
                case DataIfaceType.WriteIface:
                    return WriteIfaceType;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ifaceType), ifaceType, null);
            }
        }
    }
}
