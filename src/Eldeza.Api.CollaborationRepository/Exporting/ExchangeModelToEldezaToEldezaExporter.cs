/*
 * Sends an exchange model to a repository. The model can be passed in directly, or first
 * deserialized from a stream or file path. Both serialized routes pass the deserialized model to
 * Export, which checks its arguments and hands the model to a publisher built for the target
 * repository.
 */
using System.IO;
using Eldeza.Api.CollaborationRepository.Publishing;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.Serialization.Interfaces;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.Exporting
{
    internal sealed class ExchangeModelToEldezaToEldezaExporter : IExchangeModelToEldezaExporter
    {
        /// <summary>
        /// Set once by the constructor and shared by the stream and file overloads.
        /// </summary>
        private readonly IExchangeModelDeserializer _deserializer;

        internal ExchangeModelToEldezaToEldezaExporter(IExchangeModelDeserializer deserializer)
        {
            Guard.ThrowIf.Argument.IsNull(deserializer, nameof(deserializer));

            _deserializer = deserializer;
        }

        public OperationResult<Unit> Export(IConcurrentRepository repository, IReadOnlyExchangeModel model)
        {
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

            // A new publisher is created on every call, so no publisher state carries over between
            // exports.
            return ExchangeModelToEldezaPublisherFactory.Create(repository).Publish(model);
        }

        public OperationResult<Unit> ExportFromStream(IConcurrentRepository repository, Stream serializedModel)
        {
            Guard.ThrowIf.Argument.IsNull(serializedModel, nameof(serializedModel));
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

            // The stream is deserialized before Export runs, so a null model from the deserializer
            // is rejected by Export's null check.
            return Export(repository, _deserializer.Deserialize(serializedModel));
        }

        public OperationResult<Unit> ExportFromFile(IConcurrentRepository repository, string serializedModelFilePath)
        {
            Guard.ThrowIf.Argument.IsNull(serializedModelFilePath, nameof(serializedModelFilePath));
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

            // Works like the stream overload, but the deserializer reads from the file at this
            // path.
            return Export(repository, _deserializer.Deserialize(serializedModelFilePath));
        }
    }
}
