/*
 * Builds, once at construction, a fixed index of data descriptors from the provider's types, and
 * answers lookups by data type id, by read or write interface type, and by any type a caller asks
 * about. For each type, CreateDataDescriptor reads its TDataTypeAttribute, GetDataDescriptorType
 * checks the shape of its public constructor, and the matching closed DataDescriptor is created
 * with the attribute's DataName. Each descriptor goes into three dictionaries keyed by id, write
 * interface and read interface, and a repeated key in any of them stops construction. The three
 * dictionaries do not change after construction, while the per-type id cache fills lazily and may
 * be used from many threads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Collections.Concurrent;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common;
using Prisarix.Common.Extensions;
using Eldeza.ModelsRepository.DataProvider;
using Objects = Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Implementation.DataSchema
{
    /// <summary>
    /// TDataTypeAttribute must be an Attribute that exposes DataName through IDataTypeAttribute; it
    /// decides which attribute CreateDataDescriptor reads from each type.
    /// </summary>
    internal class ConcurrentRepositoryDataSchema<TDataTypeAttribute>
        : IConcurrentRepositoryDataSchema
        where TDataTypeAttribute : Attribute, Objects.IDataTypeAttribute
    {
        /// <summary>
        /// Keyed by data type id; each id maps to one descriptor, because construction throws on a
        /// repeated id.
        /// </summary>
        private readonly ConstantDictionary<DataTypeId, IDataDescriptor> _namedDescriptors;
        /// <summary>
        /// Keyed by write interface type; GetData(Type) and the id cache use it when a type is
        /// classed as read-write.
        /// </summary>
        private readonly ConstantDictionary<Type, IDataDescriptor> _writeTypedDescriptors;
        /// <summary>
        /// Keyed by read interface type; it is chosen first whenever a type is assignable to the
        /// read-only object interface.
        /// </summary>
        private readonly ConstantDictionary<Type, IDataDescriptor> _readTypedDescriptors;

        /// <summary>
        /// Cache from a requested type to the ids that match it; GetDataIdsOfType fills it on
        /// demand and nothing removes entries.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ConstantSet<DataTypeId>> _validDataIdsForType
            = new ConcurrentDictionary<Type, ConstantSet<DataTypeId>>();

        public ConcurrentRepositoryDataSchema(IConcurrentDataTypeProvider<TDataTypeAttribute> dataTypeProvider)
        {
            Guard.ThrowIf.Argument.IsNull(dataTypeProvider, nameof(dataTypeProvider));

            // The type count sizes all three builders, since each type adds exactly one entry to
            // each dictionary.
            var capacity = dataTypeProvider.Types.Count;
            var namedDescBuilder =
                ConstantDictionary.CreateBuilder<DataTypeId, IDataDescriptor>(capacity);
            var writeTypedDescBuilder =
                ConstantDictionary.CreateBuilder<Type, IDataDescriptor>(capacity);
            var readTypedDescBuilder =
                ConstantDictionary.CreateBuilder<Type, IDataDescriptor>(capacity);

            foreach (var implType in dataTypeProvider.Types)
            {
                var dataDescriptor = CreateDataDescriptor(implType);
                // All three keys are checked before any Add, so a clash is reported as
                // MultipleImplementationsFoundException naming the key; two types whose attributes
                // share a DataName fail here even if their interfaces differ.
                if (namedDescBuilder.ContainsKey(dataDescriptor.DataTypeId))
                {
                    throw new
                        MultipleImplementationsFoundException(
                            $"Multiple types with same data name {dataDescriptor.DataTypeId}");
                }

                if (writeTypedDescBuilder.ContainsKey(dataDescriptor.WriteIfaceType))
                {
                    throw new
                        MultipleImplementationsFoundException(
                            $"Multiple types with same write interface {dataDescriptor.WriteIfaceType}");
                }

                if (readTypedDescBuilder.ContainsKey(dataDescriptor.ReadIfaceType))
                {
                    throw new
                        MultipleImplementationsFoundException(
                            $"Multiple types with same read interface {dataDescriptor.ReadIfaceType}");
                }

                namedDescBuilder.Add(dataDescriptor.DataTypeId, dataDescriptor);
                writeTypedDescBuilder.Add(dataDescriptor.WriteIfaceType, dataDescriptor);
                readTypedDescBuilder.Add(dataDescriptor.ReadIfaceType, dataDescriptor);
            }

            // From here on the three lookups read only these fixed dictionaries.
            _namedDescriptors = namedDescBuilder.MoveToConstant();
            _writeTypedDescriptors = writeTypedDescBuilder.MoveToConstant();
            _readTypedDescriptors = readTypedDescBuilder.MoveToConstant();
        }

        /// <summary>
        /// Creates the closed DataDescriptor for one implementation type, passing the attribute's
        /// DataName as the only constructor argument.
        /// </summary>
        private static IDataDescriptor CreateDataDescriptor(Type implType)
        {
            // GetCustomAttribute returns null when the attribute is absent, which the next guard
            // turns into an argument error; two or more such attributes make it throw
            // AmbiguousMatchException.
            var dataTypeAttribute = implType.GetCustomAttribute<TDataTypeAttribute>();
            Guard.ThrowIf.Argument.IsNull(dataTypeAttribute, nameof(dataTypeAttribute));

            var descriptorType = GetDataDescriptorType(implType);
            // The as-cast yields null if the created object is not an IDataDescriptor, and the
            // guard then reports both type names.
            var descriptor = Activator.CreateInstance(descriptorType, dataTypeAttribute.DataName) as IDataDescriptor;
            Guard.ThrowIf.Variable.IsNull(descriptor,
                "dataDescriptor\n" +
                $"ImplType: {implType.FullName}\n" +
                $"DescriptorType: {descriptorType.FullName}");
            return descriptor;
        }

        /// <summary>
        /// Derives the descriptor type from the implementation's constructor, which must take
        /// (InstanceId, IRepositoryConnectionDataAccess, IDataDescriptor&lt;,,,&gt;) with the
        /// implementation as the first generic argument; for example, a type Foo taking
        /// IDataDescriptor&lt;Foo, FooData, IFooWrite, IFooRead&gt; yields DataDescriptor&lt;Foo,
        /// FooData, IFooWrite, IFooRead&gt;.
        /// </summary>
        private static Type GetDataDescriptorType(Type implType)
        {
            // GetConstructors returns only public instance constructors, so non-public ones are
            // not counted.
            var ctors = implType.GetConstructors();
            if (ctors.Length != 1)
            {
                throw new ArgumentException(implType.FullName + " must have only one constructor");
            }

            var parameterInfos = ctors[0].GetParameters();
            if (parameterInfos.Length != 3)
            {
                throw new ArgumentException(implType.FullName + " must have 3 parameters");
            }

            var idParameter = parameterInfos[0];
            Guard.ThrowIf.Variable.IsNull(idParameter, nameof(idParameter));

            // Types are compared for identity, so a derived or convertible parameter type is
            // rejected.
            if (idParameter.ParameterType != typeof(DataProvider.InstanceId))
            {
                throw new ArgumentException(implType.FullName + " must have first parameter of InstanceId type");
            }

            var connectionParameter = parameterInfos[1];
            Guard.ThrowIf.Variable.IsNull(connectionParameter, nameof(connectionParameter));
            if (connectionParameter.ParameterType != typeof(ModelsRepository.Connection.IRepositoryConnectionDataAccess))
            {
                throw new ArgumentException(implType.FullName +
                                            " must have second parameter of IRepositoryConnectionDataAccess type");
            }

            var descriptionType = parameterInfos[2].ParameterType;
            Guard.ThrowIf.Variable.IsNull(descriptionType, "descriptionParameter");
            // IsGenericType is tested first because GetGenericTypeDefinition throws
            // InvalidOperationException on a non-generic type.
            if (!descriptionType.IsGenericType ||
                descriptionType.GetGenericTypeDefinition() != typeof(Objects.IDataDescriptor<,,,>))
            {
                throw new ArgumentException(
                    implType.FullName + " must have third parameter of IDataDescriptor<,,,> type");
            }

            var descriptionGenericArgs = descriptionType.GetGenericArguments();
            // Rejects a constructor that asks for the descriptor of a different implementation
            // type.
            if (descriptionGenericArgs[0] != implType)
            {
                throw new ArgumentException(implType.FullName +
                                            " IDataDescriptor<> first generic argument must be the same as ImplType");
            }

            // The four arguments are reused as they are; MakeGenericType throws if they break
            // DataDescriptor's constraints, for example if TObject does not implement both
            // interfaces.
            return typeof(DataDescriptor<,,,>).MakeGenericType(descriptionGenericArgs);
        }

        /// <summary>
        /// Each descriptor appears exactly once here, because ids are unique.
        /// </summary>
        public IEnumerable<IDataDescriptor> DataDescriptors => _namedDescriptors.Values;

        public IDataDescriptor GetData(DataTypeId typeId)
        {
            return _namedDescriptors[typeId];
        }

        /// <summary>
        /// Looks the type up among the read or the write interfaces, as <see cref="GetIfaceType"/>
        /// chooses.
        /// </summary>
        public IDataDescriptor GetData(Type ifaceType)
        {
            Guard.ThrowIf.Argument.IsNull(ifaceType, nameof(ifaceType));

            // A type assignable to both the read-only and the read-write object interfaces is
            // looked up only among the read interfaces, because GetIfaceType tests read-only
            // first.
            return GetIfaceDictionary(GetIfaceType(ifaceType))[ifaceType];
        }

        /// <summary>
        /// Returns the ids of the descriptors whose interface on the type's side can be assigned to
        /// the given type; each type's set is computed once and then served from the cache.
        /// </summary>
        public ConstantSet<DataTypeId> GetDataIdsOfType(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Under contention GetOrAdd may run the creator more than once for one type but keeps
            // only one result; the creator reads only fixed dictionaries, so every run gives the
            // same set.
            var result = _validDataIdsForType.GetOrAdd(type, DataTypeIdHashCreator);
            Guard.ThrowIf.Variable.IsStructNotInitialized(result.IsValid, "dataTypeIds");

            return result;
        }

        private ConstantSet<DataTypeId> DataTypeIdHashCreator(Type type)
        {
            // The set starts with capacity zero, and a type with no matching interface gets an
            // empty set.
            var builder = ConstantSet.CreateBuilder<DataTypeId>(0);
            // The requested type picks the side: a read-only type is compared only with read
            // interfaces, a read-write type only with write interfaces.
            var ifaceType = GetIfaceType(type);
            foreach (var (ifaceType2, descriptor) in GetIfaceDictionary(ifaceType))
            {
                // Matches when the descriptor's interface equals the requested type or derives
                // from it; asking for IReadOnlyRepositoryObject itself matches every read
                // interface and so returns every id.
                if (type.IsAssignableFrom(descriptor.GetInterface(ifaceType)))
                {
                    builder.Add(descriptor.DataTypeId);
                }
            }

            return builder.MoveToConstant();
        }


        /// <summary>
        /// Maps the side to its dictionary; any other enum value throws.
        /// </summary>
        private ConstantDictionary<Type, IDataDescriptor> GetIfaceDictionary(DataIfaceType dataIfaceType)
        {
            switch (dataIfaceType)
            {
                case DataIfaceType.ReadIface:
                    return _readTypedDescriptors;
                case DataIfaceType.WriteIface:
                    return _writeTypedDescriptors;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataIfaceType), dataIfaceType, null);
            }
        }

        /// <summary>
        /// Classes a type by the repository object interface it can be assigned to, testing
        /// read-only before read-write; a type assignable to neither throws ArgumentException.
        /// </summary>
        private static DataIfaceType GetIfaceType(Type type)
        {
            if (typeof(Objects.IReadOnlyRepositoryObject).IsAssignableFrom(type))
            {
                return DataIfaceType.ReadIface;
            }

            if (typeof(Objects.IReadWriteRepositoryObject).IsAssignableFrom(type))
            {
                return DataIfaceType.WriteIface;
            }

            throw new ArgumentException("Try get interface type for unknown interface " + type.Name);
        }
    }
}
