using Eldeza.Api.Model.Serialization.Interfaces;
using Eldeza.Api.Model.Serialization.Protobuf.Converters;
using Eldeza.Api.Model.Serialization.Protobuf.Converters.FromDto;
using Eldeza.Api.Model.Serialization.Protobuf.Dto;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Serialization
{
    /// <summary>
    /// Factory for creation of <see cref="IExchangeModelSerializer"/> and <see cref="IExchangeModelDeserializer"/> objects.
    /// </summary>
    public static class ExchangeModelSerializerFactory
    {
        /// <summary>
        /// Create serializer of exchange model to binary format that serializes data, using protobuf serialization.
        /// </summary>
        /// <returns>Serializer of exchange model to binary format.</returns>
        public static IExchangeModelSerializer CreateSerializer()
        {
            // Uses the process-wide provider that DtoConvertersProviderAccessor creates lazily.
            return CreateSerializer(DtoConvertersProviderAccessor.Default);
        }

        /// <summary>
        /// Create serializer of exchange model to binary format that serializes data, using protobuf serialization.
        /// </summary>
        /// <param name="convertersProvider">Data to DTO converters provider.</param>
        /// <returns>Serializer of exchange model to binary format.</returns>
        public static IExchangeModelSerializer CreateSerializer(IDtoConvertersProvider convertersProvider)
        {
            Guard.ThrowIf.Argument.IsNull(convertersProvider, nameof(convertersProvider));

            return CreateCore(convertersProvider);
        }

        /// <summary>
        /// Create deserializer of exchange model to binary format that deserializes data, using protobuf serialization.
        /// </summary>
        /// <returns>Deserializer of exchange model to binary format.</returns>
        public static IExchangeModelDeserializer CreateDeserializer()
        {
            // Uses the same shared provider as CreateSerializer().
            return CreateDeserializer(DtoConvertersProviderAccessor.Default);
        }

        /// <summary>
        /// Create deserializer of exchange model to binary format that deserializes data, using protobuf serialization.
        /// </summary>
        /// <param name="convertersProvider">Data to DTO converters provider.</param>
        /// <returns>Deserializer of exchange model to binary format.</returns>
        public static IExchangeModelDeserializer CreateDeserializer(IDtoConvertersProvider convertersProvider)
        {
            Guard.ThrowIf.Argument.IsNull(convertersProvider, nameof(convertersProvider));

            return CreateCore(convertersProvider);
        }

        /// <summary>
        /// Builds the whole converter graph. One ExchangeModelSerializer implements both
        /// interfaces, so serializers and deserializers come from this same code. Every call
        /// creates new converters, and only the provider is shared.
        /// </summary>
        static ExchangeModelSerializer<ExchangeModelDto> CreateCore(IDtoConvertersProvider convertersProvider)
        {
            // Write side: property values go through the provider's converters, and containers go
            // through this value converter.
            var propertyValueToDtoConverter = new PropertyValueToDtoConverter(convertersProvider);
            var containerToDtoConverter = new PropertyContainerToDtoConverter(propertyValueToDtoConverter);
            // Read side: the container converter uses the provider directly, with no separate
            // value converter.
            var containerFromDtoConverter = new PropertyContainerFromDtoConverter(convertersProvider);
            var exchangeModelToDtoConverter = CreateToDtoConverter(containerToDtoConverter);
            var exchangeModelFromDtoConverter = CreateFromDtoConverter(containerFromDtoConverter);

            return new ExchangeModelSerializer<ExchangeModelDto>(exchangeModelToDtoConverter, exchangeModelFromDtoConverter);
        }

        static ProtobufExchangeModelToDtoConverter CreateToDtoConverter(PropertyContainerToDtoConverter containerToDtoConverter)
        {
            var familyDescriptionToDtoConverter = new FamilyDescriptionToDtoConverter();
            // Instances get the same container converter object as the model, so both kinds of
            // property containers are converted by one object.
            var productInstanceToDtoConverter = new ProductInstanceToDtoConverter(containerToDtoConverter);
            return new ProtobufExchangeModelToDtoConverter(familyDescriptionToDtoConverter, containerToDtoConverter, productInstanceToDtoConverter);
        }

        static ProtobufExchangeModelFromDtoConverter CreateFromDtoConverter(PropertyContainerFromDtoConverter containerFromDtoConverter)
        {
            var familyDescriptionFromDtoConverter = new FamilyDescriptionFromDtoConverter();
            return new ProtobufExchangeModelFromDtoConverter(familyDescriptionFromDtoConverter, containerFromDtoConverter);
        }
    }
}
