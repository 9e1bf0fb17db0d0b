/*
 * Converts property values to and from PropertyDataTransferObject through the type definition
 * schema. A property DTO stores its type as a DTO form of TypeDefinitionId. That form is
 * translated with the converter that the schema registers for TypeDefinitionId itself, and the
 * resolved type definition's own converter then handles the value. GetIfcProperty and
 * GetPropertyValue are inverse paths through the same two converters.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.Import.CommandHandlers
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentIfcPropertyProvider : IConcurrentIfcPropertyProvider
	{
		private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
		/// <summary>
		/// Resolved once in the constructor and reused for every property, in both directions.
		/// </summary>
		private readonly IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId>
			_typeDefinitionConverter;

		public ConcurrentIfcPropertyProvider(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
		{
			Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

			_typeDefinitionSchema = typeDefinitionSchema;

			var converterTypeDefinition = typeDefinitionSchema.GetTypeDefinition(typeof(TypeDefinitionId));
			var dtoTypeDefinitionConverter = converterTypeDefinition.DtoConverter;
			// An explicit cast, so a schema converter of any other type throws
			// InvalidCastException when this provider is constructed.
			_typeDefinitionConverter =
				(IDtoConverter<TypeDefinitionId,DtoTypeDefinitionId>)dtoTypeDefinitionConverter;
		}

		public object GetPropertyValue(PropertyDataTransferObject propertyDataTransferObject)
		{
			Guard.ThrowIf.Argument.IsNull(propertyDataTransferObject, nameof(propertyDataTransferObject));

			// First restores the typed id from the DTO, and only then looks up the definition that
			// can convert the value.
			var typeDefinitionId =
				_typeDefinitionConverter.FromDto(propertyDataTransferObject.DtoTypeDefinitionId);
			var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeDefinitionId);
			var dtoValue = propertyDataTransferObject.DtoValue;
			var propertyValueDirect = typeDefinition.DtoConverter.FromDtoDirect(dtoValue);

			return propertyValueDirect;
		}

		public PropertyDataTransferObject GetIfcProperty(
			string propertyName,
			TypeDefinitionId propertyTypeDefinitionId,
			object propertyValue)
		{
			Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));
			Guard.ThrowIf.Argument.IsNull(propertyTypeDefinitionId, nameof(propertyTypeDefinitionId));
			Guard.ThrowIf.Argument.IsNull(propertyValue, nameof(propertyValue));

			var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(propertyTypeDefinitionId);
			// The stored type id is taken from the resolved definition's TypeDefinitionId rather
			// than directly from the argument.
			return new PropertyDataTransferObject(
				propertyName,
				typeDefinition.DtoConverter.ToDtoDirect(propertyValue),
				_typeDefinitionConverter.ToDto(typeDefinition.TypeDefinitionId));
		}
	}
}
