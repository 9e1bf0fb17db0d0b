/*
 * Runs readers against a repository that the session owns. Each read opens a fresh read
 * connection, wraps it in a read context and passes it to the reader. TryRead turns failures into
 * an operation result instead of throwing. Disposing the session disposes the repository.
 */
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.Serialization;
using Eldeza.Api.CollaborationRepository.Logging;
using Eldeza.ModelsRepository;
using Prisarix.Scaffolding;

namespace Eldeza.Api.CollaborationRepository.Reading;

internal sealed class EldezaReadSession : Disposable, IEldezaReadSession
{
	public EldezaReadSession(IConcurrentRepository repository, IDtoConvertersProvider dtoConverters, ICollaborationLogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
		Guard.ThrowIf.Argument.IsNull(dtoConverters, nameof(dtoConverters));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_repository = repository;
		_dtoConverters = dtoConverters;
		_logger = logger;
	}

	public T Read<T>(IEldezaReader<T> reader)
	{
		Guard.ThrowIf.Argument.IsNull(reader, nameof(reader));
		ThrowIfDisposed();

		// The connection is disposed as soon as Read returns, so a reader must finish using the
		// context before it returns and must not keep it.
		using var readConnection = _repository.ReadConnection(true);
		var context = new EldezaReadContext(readConnection, _dtoConverters);
		return reader.Read(context);
	}

	public OperationResult<T> TryRead<T>(IEldezaReader<T> reader)
	{
		Guard.ThrowIf.Argument.IsNull(reader, nameof(reader));
		ThrowIfDisposed();

		var log = new OperationDiagnosticLog();
		// This stays default when the read throws, so a failed result carries no value and the
		// caller relies on the logged error and exception.
		var result = default(T)!;
		Exception? executionEx = null;

		try
		{
			result = Read(reader);
		}
		catch (Exception ex)
		{
			log.Report(ex.Message, OutputLevel.Error);
			executionEx = ex;
			_logger.Log(CollaborationLogLevel.Error, ex, "Repository read failed");
		}

		return log.ToOperationResult(result, executionEx);
	}

	protected override void FreeManagedResources()
	{
		_repository.Dispose();
	}

	private readonly IConcurrentRepository _repository;
	private readonly IDtoConvertersProvider _dtoConverters;
	private readonly ICollaborationLogger _logger;
}
