/*
 * Configures protobuf-net's shared default model and converts single DTO values to length-prefixed
 * byte arrays and back. Each public entry point first registers the type under RegistrationLock.
 * Registration walks the type graph, numbering a type's public fields and then its read-write
 * properties from 1 in ordinal name order. It recurses into member types, generic arguments and
 * collection elements, and skips native types and types already defined.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Eldeza.Api.Model.Serialization.Protobuf.Dto;
using Prisarix.Common.Guard;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Eldeza.Api.Model.Serialization.Protobuf
{
    static class DtoProtobufSerializer
    {
        static readonly RuntimeTypeModel ProtobufSerializationModel;
        static readonly object RegistrationLock = new object();

        const PrefixStyle ValuePrefixStyle = PrefixStyle.Base128;
        const int ValueFieldNumber = 1;

        static DtoProtobufSerializer()
        {
            // ProtoBuf.Serializer's static methods also use RuntimeTypeModel.Default, so these
            // registrations apply to ExchangeModelSerializer too.
            ProtobufSerializationModel = RuntimeTypeModel.Default ?? throw new InvalidOperationException("RuntimeTypeModel.Default is unavailable.");
            ProtobufSerializationModel.AutoCompile = true;

            if (!ProtobufSerializationModel.IsDefined(typeof(SerializationProductId)))
            {
                // SerializationProductId travels as an int, converted through the struct's
                // implicit operators; the IsDefined check keeps it from being added twice.
                ProtobufSerializationModel
                    .Add(typeof(SerializationProductId), false)
                    .SetSurrogate(typeof(int));
            }

            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PropertyValuePayload).TypeHandle);
        }

        internal static void EnsureCorePayloadTypesRegistered()
        {
            // Trigger the type initializer so the metadata model is configured
            // before any protobuf method is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PropertyValuePayload).TypeHandle);
        }

        internal static void EnsureRegistered(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            // RegisterRecursive checks IsDefined and then calls Add, so every caller runs it under
            // the same lock to keep that pair atomic.
            lock (RegistrationLock) { RegisterRecursive(type); }
        }

        public static byte[] Serialize(object dtoValue, Type dtoType)
        {
            Guard.ThrowIf.Argument.IsNull(dtoType, nameof(dtoType));
            Guard.ThrowIf.Argument.IsNull(dtoValue, nameof(dtoValue));
            lock (RegistrationLock) { RegisterRecursive(dtoType); }

            using var ms = new MemoryStream();
            // A field-1 header and a varint length come before the body, so Deserialize must use
            // the same prefix style and field number.
            ProtobufSerializationModel.SerializeWithLengthPrefix(ms, dtoValue, dtoType, ValuePrefixStyle, ValueFieldNumber);
            return ms.ToArray();
        }

        public static object Deserialize(byte[] bytes, Type dtoType)
        {
            Guard.ThrowIf.Argument.IsNull(dtoType, nameof(dtoType));
            Guard.ThrowIf.Argument.IsNull(bytes, nameof(bytes));
            lock (RegistrationLock) { RegisterRecursive(dtoType); }

            using var ms = new MemoryStream(bytes);
            return ProtobufSerializationModel.DeserializeWithLengthPrefix(ms, null, dtoType, ValuePrefixStyle, ValueFieldNumber);
        }

        static void RegisterRecursive(Type type)
        {
            if (IsNativeType(type) || ProtobufSerializationModel.IsDefined(type))
            {
                return;
            }

            if (type.IsGenericType)
            {
                foreach (var arg in type.GetGenericArguments())
                {
                    RegisterRecursive(arg);
                }

                // Dictionaries get only their key and value types registered, not themselves.
                if (IsDictionaryType(type))
                {
                    return;
                }
            }

            // Adding the type before walking its members makes IsDefined true for it, so a
            // self-referencing type ends the recursion.
            var meta = ProtobufSerializationModel.Add(type, false);

            // With field b and properties A and C, b gets 1, A gets 2 and C gets 3. A new member
            // whose name sorts earlier shifts the later numbers and changes how existing bytes are
            // read.
            var member = 1;

            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public).OrderBy(f => f.Name, StringComparer.Ordinal))
            {
                meta.Add(member++, field.Name);
                RegisterRecursive(UnwrapCollectionElement(field.FieldType));
            }

            // Only properties with both accessors get a number.
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                         .Where(propertyInfo => propertyInfo != null && propertyInfo.CanRead && propertyInfo.CanWrite)
                         .OrderBy(propertyInfo => propertyInfo.Name, StringComparer.Ordinal))
            {
                meta.Add(member++, property.Name);
                RegisterRecursive(UnwrapCollectionElement(property.PropertyType));
            }
        }

        static Type UnwrapCollectionElement(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType()!;
            }

            // List<T>, other one-argument generic enumerables and Nullable<T> give T; anything
            // else comes back unchanged.
            if (type.IsGenericType && type.GetGenericArguments().Length == 1 &&
                (typeof(System.Collections.IEnumerable).IsAssignableFrom(type) || Nullable.GetUnderlyingType(type) != null))
            {
                return type.GetGenericArguments()[0];
            }

            return type;
        }

        static bool IsDictionaryType(Type type)
        {
            return typeof(System.Collections.IDictionary).IsAssignableFrom(type) ||
                   (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IDictionary<,>)) ||
                   type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IDictionary<,>));
        }

        static bool IsNativeType(Type type)
        {
            // Nullable<T> counts as native for any T, so its underlying type is never walked.
            return type.IsPrimitive ||
                   type == typeof(string) ||
                   type == typeof(decimal) ||
                   type == typeof(Guid) ||
                   type == typeof(DateTime) ||
                   type == typeof(TimeSpan) ||
                   type == typeof(byte[]) ||
                   type.IsEnum ||
                   Nullable.GetUnderlyingType(type) != null;
        }
    }
}
