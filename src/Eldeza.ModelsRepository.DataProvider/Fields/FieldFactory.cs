/*
 * Creates data fields by looking up the type definition keyed by the field's value type, and
 * creates empty reference dictionaries for any key type through reflection. The lookup table is
 * built once from the schema in the constructor, and the dictionary creators are cached per key
 * type as they are first requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.DataProvider.Fields
{

	[ProhibitInheritance]
	[Mutable]
	[EquatableValueObject]
	[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
	internal sealed class FieldFactory : IFieldFactory
    {

        private readonly IReadOnlyDictionary<Type, ITypeDefinition> _dataFieldCreators;
        private readonly Dictionary<Type, IReferenceDictionaryCreator> _referenceDictionaryCreators = new();

		public FieldFactory
        (
	        IConcurrentTypeDefinitionSchema typeDefinitionSchema
        )
        {
        	Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        	var typeDefinitions = typeDefinitionSchema.TypeDefinitions;
            _dataFieldCreators = typeDefinitions.ToDictionary(definition => definition.ValueType);
        }

        public IDataField CreateField(Type fieldType)
        {
			Guard.ThrowIf.Argument.IsNull(fieldType, nameof(fieldType));
            // A type with no definition in the schema throws NotSupportedException.
            if (!_dataFieldCreators.TryGetValue(fieldType, out var typeDefinition))
                throw new NotSupportedException($"Type definition: typeDefinition: {fieldType.Name}");
            return typeDefinition.CreateField();
        }

        public IDataField CreateField<T>(T value)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // The lookup uses the static type T, not the runtime type of value: a string passed as
            // object looks up typeof(object). The cast below throws InvalidCastException if the
            // created field does not implement IDataField<T>.
            var field = CreateField(typeof(T));
            ((IDataField<T>)field).SetValue(value);
            return field;
        }

        public IDictionary CreateReferenceDictionary(Type keyType)
        {
            Guard.ThrowIf.Argument.IsNull(keyType, nameof(keyType));
            return _referenceDictionaryCreators
                  .GetOrAdd(keyType, () => MakeGenericCreator(keyType))
                  .CreateReferenceDictionary();
        }

        private IReferenceDictionaryCreator MakeGenericCreator(Type keyType)
        {
	        // Reflection closes ReferenceDictionaryCreator over keyType; for keyType int it builds
	        // ReferenceDictionaryCreator<int>, whose dictionaries map int keys to
	        // RepositoryObjectId.
	        var referenceDictionaryCreator = (IReferenceDictionaryCreator)
	        (
		        Activator.CreateInstance
		        (
			        typeof(ReferenceDictionaryCreator<>).MakeGenericType(keyType)
		        )
	        );
	        Guard.ThrowIf.Variable.IsNull(referenceDictionaryCreator, nameof(referenceDictionaryCreator));
	        return referenceDictionaryCreator;
        }

    }

}
