using System.Collections.Generic;
using Eldeza.Api.Model.Serialization.Protobuf.Dto;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters;

/// <summary>
/// This class contains stateless methods that convert instances of <see cref="IReadOnlyExchangeProductInstance"/>
/// into their DTO representation.
/// </summary>
internal sealed class ProductInstanceToDtoConverter
{
	private readonly PropertyContainerToDtoConverter _propertyContainerToDtoConverter;

	/// <summary>
	/// Initializes a new instance of the <see cref="ProductInstanceToDtoConverter"/> class.
	/// </summary>
	/// <param name="propertyContainerToDtoConverter">
	/// Instance of a parameter that has to be capable of converting product instance properties for the converter.
	/// </param>
	public ProductInstanceToDtoConverter(PropertyContainerToDtoConverter propertyContainerToDtoConverter)
	{
		// Checked here so that Convert can use the converter without testing it again.
		Guard.ThrowIf.Argument.IsNull(propertyContainerToDtoConverter);
		_propertyContainerToDtoConverter = propertyContainerToDtoConverter;
	}

	/// <summary>
	/// Converts an instance of <see cref="IReadOnlyExchangeProductInstance"/>
	/// into its DTO representation.
	/// </summary>
	/// <param name="instance">The product to be converted.</param>
	/// <param name="idByProduct">
	/// A dictionary mapping product instances
	/// to their serialization identifiers.
	/// </param>
	/// <returns>The converted DTO object.</returns>
	public ProductInstanceDto Convert(
		IReadOnlyExchangeProductInstance instance,
		IReadOnlyDictionary<IReadOnlyExchangeProduct, SerializationProductId> idByProduct)
	{
		// Both arguments are checked before the DTO is built, so a null throws before any lookup
		// takes place.
		Guard.ThrowIf.Argument.IsNull(instance);
		Guard.ThrowIf.Argument.IsNull(idByProduct);

		// Indexing idByProduct throws KeyNotFoundException when the product, or a non-null system,
		// has no identifier, so every referenced product must be assigned one before conversion. A
		// missing system is written as SerializationProductId.None, and a missing level gives a
		// null LevelSerializedValue.
		return new ProductInstanceDto
		{
			SerializationProductId = idByProduct[instance.Product],
			SystemId = instance.System is not null ? idByProduct[instance.System] : SerializationProductId.None,
			LevelSerializedValue = instance.Level?.SerializedValue,
			KeyProperties = _propertyContainerToDtoConverter.Convert(instance.KeyProperties),
			Properties = _propertyContainerToDtoConverter.Convert(instance.Properties)
		};
	}
}
