using System.IO;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.Exporting
{
    /// <summary>
    /// Defines functionality that allows to export <see cref="IReadOnlyExchangeModel"/> to Eldeza VCS server.
    /// </summary>
    public interface IExchangeModelToEldezaExporter
    {
        /// <summary>
        /// Exports a model to the Eldeza VCS server.
        /// </summary>
        /// <param name="repository">The Eldeza VCS repository that is a destination of a given model.</param>
        /// <param name="model">The model to publish on the Eldeza VCS server.</param>
        /// <returns>
        /// An <see cref="OperationResult{T}"/> with value of <see cref="Unit"/>
        /// that represents the result of operation.
        /// </returns>
        OperationResult<Unit> Export(IConcurrentRepository repository, IReadOnlyExchangeModel model);

        /// <summary>
        /// Reads a serialized model from a stream into a model and exports it to the Eldeza VCS
        /// server. Returns an OperationResult of Unit for the whole operation. A null stream or
        /// repository throws instead of producing a result.
        /// </summary>
        OperationResult<Unit> ExportFromStream(IConcurrentRepository repository, Stream serializedModel);

        /// <summary>
        /// Exports a serialized model from a given file to the Eldeza VCS server.
        /// </summary>
        /// <param name="repository">The Eldeza VCS repository that is a destination of a given model.</param>
        /// <param name="serializedModelFilePath">The file that contains a model to publish on the Eldeza VCS server.</param>
        /// <returns>
        /// An <see cref="OperationResult{T}"/> with value of <see cref="Unit"/>
        /// that represents the result of operation.
        /// </returns>
        OperationResult<Unit> ExportFromFile(IConcurrentRepository repository, string serializedModelFilePath);
    }
}
