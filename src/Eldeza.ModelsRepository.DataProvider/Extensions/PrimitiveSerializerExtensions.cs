/*
 * Writes and reads repository identifiers as positional sequences of primitives (Guids, bools,
 * ints, uints, strings) on an IPrimitiveSerializer or IDataStream, with no tags besides the flags
 * and counts written explicitly. Composite identifiers are built from smaller ones: a repository
 * object id is a model Guid, an object Guid and an optional generated number; an instance id adds
 * a context path of repository object ids; a view id is written as its untyped instance id. Each
 * Deserialize method must consume exactly what its Serialize counterpart produced, in the same
 * order, or every later read from the stream is misaligned.
 */
using System;
using System.Collections.Generic;
using Eldeza.DataStream;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.Extensions
{

    /// <summary>
    ///     <para>
    ///     Содержит методы расширения сериализатора примитивных типов.
    ///     </para>	
    /// </summary>
    [ProhibitInheritance]
    [ExtensionMethodsHolderClass]
    public static class PrimitiveSerializerExtensions
    {

        /// <summary>
        ///     <para>
        ///     Сериализует  идентификатор модели.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="modelId">Cериализуемый объект.</param>		
        public static void SerializeModelId
        (
            this IPrimitiveSerializer serializer,
            ModelId modelId
        )
        {
            // ModelId is written as its single Guid, which DeserializeModelId turns back into a
            // ModelId.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            serializer.SerializeGuid(modelId.ToGuid());
        }

        /// <summary>
        ///	<para>
        ///	Десериализует идентификатор модели.
        ///	</para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static ModelId DeserializeModelId
        (
            this IPrimitiveSerializer serializer
        )
        {
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            // Reads one Guid, so the stream must be positioned at a model id written by
            // SerializeModelId.
            return new ModelId(serializer.DeserializeGuid());
        }

        /// <summary>
        ///     <para>
        ///     Сериализует  идентификатор объекта репозитория.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="repositoryObjectId">Cериализуемый объект.</param>		
        public static void SerializeRepositoryObjectId
        (
            this IPrimitiveSerializer serializer,
            RepositoryObjectId repositoryObjectId
        )
        {
            // Layout: model Guid, object Guid, then a bool presence flag and, only when it is
            // true, the uint generated id. For example, an id with generated id 7 writes Guid,
            // Guid, true, 7, while one without a generated id writes Guid, Guid, false.
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            SerializeModelId(serializer, repositoryObjectId.ModelId);
            SerializeModelObjectId(serializer, repositoryObjectId.Id);
            // The property pattern matches only a non-null GeneratedId and binds its value.
            if (repositoryObjectId.GeneratedId is { } generatedId)
            {
                serializer.SerializeBool(true);
                serializer.SerializeUInt(generatedId);
            }
            else
                serializer.SerializeBool(false);
        }

        /// <summary>
        ///     <para>
        ///     Сериализует  идентификатор экземпляра.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="instanceId">Cериализуемый объект.</param>		
        public static void SerializeInstanceId
        (
            this IPrimitiveSerializer serializer,
            InstanceId instanceId
        )
        {
            // Writes the data object's repository id first and the context path after it, the
            // order DeserializeInstanceId reads them in.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            SerializeRepositoryObjectId(serializer, instanceId.DataObjectId);
            SerializeContextId(serializer, instanceId.ContextId);
        }

        /// <summary>
        ///     <para>
        ///     Сериализует  идентификатор представления.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="viewId">Cериализуемый объект.</param>		
        public static void SerializeViewId
        (
            this IPrimitiveSerializer serializer,
            ViewId viewId
        )
        {
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            // A view id has no layout of its own: it is written as its untyped instance id, so
            // DeserializeViewId reads it back with DeserializeInstanceId.
            var instanceId = viewId.AsUntyped();
            SerializeInstanceId(serializer, instanceId);
        }
        
        /// <summary>
        /// Writes the root path as an int count followed by each entry as a full repository object
        /// id, including its own model Guid. A path of two entries writes 2 and then two complete
        /// records; an empty path writes only 0.
        /// </summary>
        private static void SerializeContextId
        (
            this IPrimitiveSerializer serializer,
            InstanceContextId contextId
        )
        {
            serializer.SerializeInt(contextId.RootPathId.Length);
            // Entries go out in Forward order, and DeserializeContextId rebuilds the ContextPath
            // in the order it reads them.
            foreach (var id in contextId.RootPathId.Forward())
            {
                SerializeRepositoryObjectId(serializer, id);
            }
        }

        /// <summary>
        /// Writes the object part of a repository object id as one Guid, the second field of that
        /// layout.
        /// </summary>
        private static void SerializeModelObjectId
        (
            this IPrimitiveSerializer serializer,
            ModelObjectId modelObjectId
        )
        {
            serializer.SerializeGuid(modelObjectId.ToGuid());
        }

        /// <summary>
        ///	<para>
        ///	Десериализует идентификатор объекта репозитория.
        ///	</para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static RepositoryObjectId DeserializeRepositoryObjectId
        (
            this IPrimitiveSerializer serializer
        )
        {
            // Reads the model Guid itself and leaves the remaining fields to
            // DeserializeRepositoryObjectIdWithModel.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            var currentModelId = DeserializeModelId(serializer);
            return DeserializeRepositoryObjectIdWithModel(serializer, currentModelId);
        }

        /// <summary>
        /// Reads every field of a repository object id except the model Guid, which the caller
        /// supplies; this lets DeserializeInstanceIdWithModel take the model from outside the
        /// stream.
        /// </summary>
        private static RepositoryObjectId DeserializeRepositoryObjectIdWithModel
        (
            this IPrimitiveSerializer serializer,
            ModelId modelId
        )
        {
            var currentModelObjectId = DeserializeModelObjectId(serializer);
            // The flag decides whether a uint follows; reading it out of step would shift every
            // later field.
            var hasGeneratedId = serializer.DeserializeBool();
            if (!hasGeneratedId)
            {
                return new RepositoryObjectId
                (
                    modelId,
                    currentModelObjectId,
                    null
                );
            }

            // Reached only when the flag was true, matching the branch in
            // SerializeRepositoryObjectId that wrote the uint.
            var generatedId = serializer.DeserializeUInt();
            return new RepositoryObjectId
            (
                modelId,
                currentModelObjectId,
                generatedId
            );
        }

        private static ModelObjectId DeserializeModelObjectId
        (
            this IPrimitiveSerializer serializer
        )
        {
            return new ModelObjectId(serializer.DeserializeGuid());
        }

        /// <summary>
        ///     <para>
        ///     Десериализует идентификатор экземпляра.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static InstanceId DeserializeInstanceId
        (
            this IPrimitiveSerializer serializer
        )
        {
            // Mirrors SerializeInstanceId: repository object id first, then the context path.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            var repositoryObjectId = DeserializeRepositoryObjectId(serializer);
            var contextId = DeserializeContextId(serializer);
            return new InstanceId(repositoryObjectId, contextId);
        }

        /// <summary>
        ///     <para>
        ///     Десериализует идентификатор экземпляра.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="modelId">Идентификатор модели.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static InstanceId DeserializeInstanceIdWithModel
        (
            this IPrimitiveSerializer serializer,
            ModelId modelId
        )
        {
            // The outer object's model Guid is taken from modelId instead of the stream, while the
            // context path entries are still read with their own model Guids.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            var repositoryObjectId = DeserializeRepositoryObjectIdWithModel(serializer, modelId);
            var contextId = DeserializeContextId(serializer);
            return new InstanceId(repositoryObjectId, contextId);
        }

        /// <summary>
        ///     <para>
        ///     Десериализует идентификатор представления.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static ViewId DeserializeViewId
        (
            this IPrimitiveSerializer serializer
        )
        {
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            // Wraps the instance id in a ViewId, undoing the AsUntyped conversion done by
            // SerializeViewId.
            var instanceId = DeserializeInstanceId(serializer);
            return new ViewId(instanceId);
        }

        private static InstanceContextId DeserializeContextId
        (
            this IPrimitiveSerializer serializer
        )
        {
            // The count read from the stream sizes the array directly: a negative count makes the
            // allocation throw OverflowException, and zero yields an empty path.
            var length = serializer.DeserializeInt();
            var array = new RepositoryObjectId[length];
            for (var i = 0; i < length; i++)
            {
                array[i] = DeserializeRepositoryObjectId(serializer);
            }

            var contextPath = new ContextPath(array);
            // The read path becomes a context id through InstanceContextId.FromPath, the same path
            // shape SerializeContextId wrote.
            return InstanceContextId.FromPath(contextPath);
        }

        /// <summary>
        ///     <para>
        ///     Сериализует  идентификатор поля объекта данных.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="fieldId">Cериализуемый объект.</param>		
        public static void SerializeDataFieldId
        (
            this IDataStream serializer,
            DataFieldId fieldId
        )
        {
            // Field ids of any kind are written as one string through the explicit string
            // conversion; the field kind itself is not written, so the reader must know which
            // Deserialize...FieldId method to call.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            serializer.SerializeString((string)fieldId);
        }

        /// <summary>
        ///     <para>
        ///	    Десериализует поле со значением.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static DataValueFieldId DeserializeDataValueFieldId
        (
            this IDataStream serializer
        )
        {
            // Reads the string written by SerializeDataFieldId and wraps it as a value field id.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            var id = serializer.DeserializeString();
            return new DataValueFieldId(id);
        }

        /// <summary>
        ///     <para>
        ///	Десериализует поле с одной ссылкой.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static DataReferenceFieldId DeserializeDataReferenceFieldId
        (
            this IDataStream serializer
        )
        {
            // Same string layout as the other field ids, wrapped here as a single-reference field
            // id.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            var id = serializer.DeserializeString();
            return new DataReferenceFieldId(id);
        }

        /// <summary>
        ///     <para>
        ///	Десериализует поле со словарем ссылок.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static DataReferenceDictionaryFieldId DeserializeDataReferenceDictionaryFieldId
        (
            this IDataStream serializer
        )
        {
            // Same string layout, wrapped here as a reference dictionary field id.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            var id = serializer.DeserializeString();
            return new DataReferenceDictionaryFieldId(id);
        }

        /// <summary>
        ///     <para>
        ///	Десериализует поле с набором ссылок.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static DataReferenceCollectionFieldId DeserializeDataReferenceCollectionFieldId
        (
            this IDataStream serializer
        )
        {
            // Same string layout, wrapped here as a reference collection field id.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            var id = serializer.DeserializeString();
            return new DataReferenceCollectionFieldId(id);
        }

        /// <summary>
        ///     <para>
        ///     Сериализует  идентификатор типа.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="typeId">Cериализуемый объект.</param>		
        public static void SerializeDataTypeId
        (
            this IDataStream serializer,
            DataTypeId typeId
        )
        {
            // Type ids are written as one string through the explicit string conversion, and
            // DeserializeDataTypeId wraps that same string back.
            Guard.ThrowIf.Argument.IsNull(typeId, nameof(typeId));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            serializer.SerializeString((string)typeId);
        }

        /// <summary>
        ///	<para>
        ///	Десериализует идентификатор типа.
        ///	</para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static DataTypeId DeserializeDataTypeId
        (
            this IDataStream serializer
        )
        {
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            var id = serializer.DeserializeString();
            return new DataTypeId(id);
        }

        /// <summary>
        ///     <para>
        ///     Сериализует идентификатор поля объекта репозитория.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="instanceFieldId">Cериализуемый объект.</param>		
        public static void SerializeInstanceFieldId
        (
            this IDataStream serializer,
            InstanceFieldId instanceFieldId
        )
        {
            // Layout: field id string, the family's repository object id, then the context path as
            // a count and full repository object ids, the same path shape SerializeContextId
            // produces.
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            SerializeDataFieldId(serializer, instanceFieldId.DataFieldId);
            SerializeRepositoryObjectId(serializer, instanceFieldId.FamilyId.DataObjectId);
            var path = instanceFieldId.FamilyId.ContextId.RootPathId;
            var length = path.Length;
            serializer.SerializeInt(length);
            foreach (var id in path.Forward())
            {
                SerializeRepositoryObjectId(serializer, id);
            }
        }

        /// <summary>
        ///     <para>
        ///     Десериализует идентификатор поля объекта репозитория.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static InstanceFieldId DeserializeInstanceFieldId
        (
            this IDataStream serializer
        )
        {
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            // The field id is rebuilt as a DataValueFieldId, because the string carries no field
            // kind.
            var fieldId = DeserializeDataValueFieldId(serializer);
            var repositoryObjectId = DeserializeRepositoryObjectId(serializer);
            // The path is read inline, as in DeserializeContextId, with the same behaviour on
            // negative or zero counts.
            var length = serializer.DeserializeInt();
            var array = new RepositoryObjectId[length];
            for (var i = 0; i < length; i++)
            {
                array[i] = DeserializeRepositoryObjectId(serializer);
            }

            var instanceDataObjectId = repositoryObjectId;
            var contextPath = new ContextPath(array);
            var instanceContextId = InstanceContextId.FromPath(contextPath);
            // The family id pairs the data object id with its context, and the field id is
            // attached to that family.
            var familyId = new FamilyId(instanceDataObjectId, instanceContextId);
            return new InstanceFieldId(familyId, fieldId);
        }

        /// <summary>
        ///     <para>
        ///     Сериализует  идентификатор набора типов.
        ///     </para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <param name="typeDefinitionId">Cериализуемый объект.</param>		
        public static void SerializeTypeDefinitionId
        (
            this IDataStream serializer,
            TypeDefinitionId typeDefinitionId
        )
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            // Layout: an int count followed by that many Guids in the order ToGuids returns them.
            // For example, three Guids write 3 and then the three Guids, and
            // DeserializeTypeDefinitionId rebuilds the list in the same order.
            var guids = typeDefinitionId.ToGuids();
            serializer.SerializeInt(guids.Count);
            foreach (var guid in guids)
            {
                serializer.SerializeGuid(guid);
            }
        }

        /// <summary>
        ///	<para>
        ///	Десериализует идентификатор набора типов.
        ///	</para>	
        /// </summary>
        /// <param name="serializer">Сериализатор.</param>
        /// <returns>Десериализованный объект.</returns>		
        public static TypeDefinitionId DeserializeTypeDefinitionId
        (
            this IDataStream serializer
        )
        {
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            // A negative count makes the List capacity constructor throw
            // ArgumentOutOfRangeException, and zero yields an empty list.
            var count = serializer.DeserializeInt();
            var values = new List<Guid>(count);
            for (var i = 0; i < count; i++)
            {
                values.Add(serializer.DeserializeGuid());
            }

            return new TypeDefinitionId(values);
        }

    }

}
