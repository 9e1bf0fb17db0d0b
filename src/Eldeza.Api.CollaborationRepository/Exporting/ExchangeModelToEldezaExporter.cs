/*
 * Publishes an exchange model into a concurrent repository, taking it either as a ready model or
 * as serialized data from a stream or a file path. The stream and file entry points turn the data
 * into a model with the injected deserializer and then hand it to Export. Export gets a publisher
 * for the given repository from a factory and returns that publisher's result.
 */
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.Serialization.Interfaces;
using Eldeza.Api.CollaborationRepository.Publishing;
using Eldeza.Api.CollaborationRepository.Publishing.Abstractions;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.VCS;
using Prisarix.Common.Guard;
using System.IO;


namespace Eldeza.Api.CollaborationRepository.Exporting
{

	internal sealed class ExchangeModelToEldezaExporter : IExchangeModelToEldezaExporter
	{
		private readonly IExchangeModelDeserializer _deserializer;

		/// <summary>
		/// The deserializer is used only by the stream and file entry points, because Export takes
		/// a model that is already built.
		/// </summary>
		internal ExchangeModelToEldezaExporter(IExchangeModelDeserializer deserializer)
		{
			ThrowIf.Argument.IsNull(deserializer);
			_deserializer = deserializer;
		}

		public OperationResult<Unit> Export(IConcurrentRepository repository, IReadOnlyExchangeModel model)
		{
			ThrowIf.Argument.IsNull(model);
			ThrowIf.Argument.IsNull(repository);
			return ExchangeModelToEldezaPublisherFactory.Create(repository).Publish(model);
		}

		public OperationResult<Unit> ExportFromStream(IConcurrentRepository repository, Stream serializedModel)
		{
			ThrowIf.Argument.IsNull(serializedModel);
			ThrowIf.Argument.IsNull(repository);
			// Both arguments are checked before deserializing, so a null repository fails without
			// reading the stream.
			return Export(repository, _deserializer.Deserialize(serializedModel));
		}

		public OperationResult<Unit> ExportFromFile(IConcurrentRepository repository, string serializedModelFilePath)
		{
			ThrowIf.Argument.IsNull(serializedModelFilePath);
			ThrowIf.Argument.IsNull(repository);
			return Export(repository, _deserializer.Deserialize(serializedModelFilePath));
		}
	}
}
