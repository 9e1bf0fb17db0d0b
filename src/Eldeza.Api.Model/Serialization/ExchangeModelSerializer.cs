/*
 * Writes an exchange model as one protobuf message and reads it back, converting through a TDto in
 * each direction with the injected converters. The file-path overloads open a FileStream, delegate
 * to the stream overloads and dispose it. The stream overloads leave the caller's stream open.
 */
using System;
using System.IO;
using Eldeza.Api.Model.Serialization.Interfaces;
using Eldeza.Api.Model.Serialization.Protobuf;
using Prisarix.Common.Guard;
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization
{
    sealed class ExchangeModelSerializer<TDto> : IExchangeModelSerializer, IExchangeModelDeserializer where TDto : class
    {
        readonly IExchangeModelToDtoConverter<TDto> _toDtoConverter;
        readonly IExchangeModelFromDtoConverter<TDto> _fromDtoConverter;

        /// <summary>
        /// Runs once per closed TDto before any instance exists, so the shared default model
        /// already has its core registrations when Serializer first runs.
        /// </summary>
        static ExchangeModelSerializer()
        {
            DtoProtobufSerializer.EnsureCorePayloadTypesRegistered();
        }

        internal ExchangeModelSerializer(IExchangeModelToDtoConverter<TDto> toDtoConverter, IExchangeModelFromDtoConverter<TDto> fromDtoConverter)
        {
            Guard.ThrowIf.Argument.IsNull(toDtoConverter, nameof(toDtoConverter));
            Guard.ThrowIf.Argument.IsNull(fromDtoConverter, nameof(fromDtoConverter));

            _toDtoConverter = toDtoConverter;
            _fromDtoConverter = fromDtoConverter;
        }

        public void Serialize(IReadOnlyExchangeModel model, string fileFullPath)
        {
            Guard.ThrowIf.Argument.IsNull(fileFullPath, nameof(fileFullPath));
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));

            // FileMode.Create overwrites an existing file or creates a new one.
            using (var fileStream = new FileStream(fileFullPath, FileMode.Create))
            {
                Serialize(model, fileStream);
            }
        }

        public void Serialize(IReadOnlyExchangeModel model, Stream stream)
        {
            Guard.ThrowIf.Argument.IsNull(stream, nameof(stream));
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));

            var modelDto = _toDtoConverter.Convert(model);
            // The root message carries no length prefix and is written at the stream's current
            // position.
            Serializer.Serialize(stream, modelDto);
        }

        public IReadOnlyExchangeModel Deserialize(string fileFullPath)
        {
            Guard.ThrowIf.Argument.IsNull(fileFullPath, nameof(fileFullPath));

            // FileMode.Open throws when the file does not exist.
            using (var fileStream = new FileStream(fileFullPath, FileMode.Open))
            {

                return Deserialize(fileStream);
            }
        }

        public IReadOnlyExchangeModel Deserialize(Stream stream)
        {
            Guard.ThrowIf.Argument.IsNull(stream, nameof(stream));

            var modelDto = Serializer.Deserialize<TDto>(stream);

            // A null DTO is reported as InvalidOperationException instead of reaching the
            // converter.
            if (modelDto != null)
            {
                return _fromDtoConverter.Convert(modelDto);
            }

            throw new InvalidOperationException("Error while deserializing");
        }
    }
}
