/*
 * Each read runs as a local function inside _workspace.ExecuteWithRetry, keyed by the project
 * name. The local function stores its value in a captured variable, and the Unit result is then
 * converted with To(...). Every attempt first prepares the source through _workspace.Prepare and
 * then opens the repository with _workspace.Open. OpenReadSession hands the open session to the
 * caller. GetLevels disposes its session after reading. GetProductStructure reads the repository
 * directly and disposes it in finally.
 */
using Eldeza.Api.CollaborationRepository.Logging;
using Eldeza.Api.CollaborationRepository.Reading;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Model.Read;
using Eldeza.Api.Model.Serialization;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.Collaboration;

/// <summary>
/// Операции чтения репозитория <c>eldeza</c> коллаборации. Каждая операция выполняется с повторами
/// на подготовленном источнике.
/// </summary>
internal sealed class CollaborationRepositoryReader : ICollaborationRepositoryReader
{
    private readonly ICollaborationRepositoryWorkspace _workspace;
    private readonly IDtoConvertersProvider _dtoConvertersProvider;
    private readonly ICollaborationLogger _logger;

    /// <summary>
    /// Создает читателя репозитория.
    /// </summary>
    public CollaborationRepositoryReader(
        ICollaborationRepositoryWorkspace workspace,
        IDtoConvertersProvider dtoConvertersProvider,
        ICollaborationLogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(workspace, nameof(workspace));
        Guard.ThrowIf.Argument.IsNull(dtoConvertersProvider, nameof(dtoConvertersProvider));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _workspace = workspace;
        _dtoConvertersProvider = dtoConvertersProvider;
        _logger = logger;
    }

    /// <inheritdoc />
    public OperationResult<IEldezaReadSession> OpenReadSession(RepositoryLocation location)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));

        // Captured by OpenSession, so after the retries it holds whatever the last call of
        // OpenSession assigned. It stays null if no attempt got that far.
        IEldezaReadSession? session = null;
        OperationResult<Unit> operation = _workspace.ExecuteWithRetry(location.ProjectName, OpenSession);

        if (operation.Succeeded)
        {
            // On success the caller owns the returned session and must dispose it.
            return operation.To(session);
        }

        // On failure, any session that an attempt did open is disposed here, so no repository
        // stays open without an owner.
        session?.Dispose();

        return operation.To<IEldezaReadSession?>(null);

        void OpenSession(OperationDiagnosticLog diagnostics)
        {
            session = OpenPreparedReadSession(location, diagnostics);
        }
    }

    /// <inheritdoc />
    public OperationResult<List<EldezaLevelLocation>> GetLevels(RepositoryLocation location)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));

        List<EldezaLevelLocation>? levels = null;

        // If ReadLevels never finished, levels is still null, and that null is the value passed to
        // To.
        return _workspace.ExecuteWithRetry(location.ProjectName, ReadLevels).To(levels);

        void ReadLevels(OperationDiagnosticLog diagnostics)
        {
            using IEldezaReadSession readSession = OpenPreparedReadSession(location, diagnostics);
            // The list is read before the using declaration disposes the session at the end of the
            // local function.
            levels = readSession.Read(new LevelReader());
        }
    }

    /// <inheritdoc />
    public OperationResult<EldezaProductStructure> GetProductStructure(
        RepositoryLocation location,
        string productName)
    {
        Guard.ThrowIf.Argument.IsNull(location, nameof(location));
        // Unlike the facade, this check rejects an empty name as well as null.
        Guard.ThrowIf.Argument.IsNullOrEmpty(productName, nameof(productName));

        EldezaProductStructure? productStructure = null;
        OperationResult<Unit> operation = _workspace.ExecuteWithRetry(location.ProjectName, ReadProduct);

        // A successful run with no structure means the product was not found. A new log is built
        // from the operation's diagnostics, and ProductNotFound is added to it at Error level, so
        // the caller gets a report instead of a bare successful null.
        if (operation.Succeeded && productStructure is null)
        {
            var diagnostics = new OperationDiagnosticLog(operation.Diagnostics);
            diagnostics.Report(Refusals.ProductNotFound(productName), OutputLevel.Error);
            return diagnostics.ToOperationResult<EldezaProductStructure>(null);
        }

        return operation.To(productStructure);

        void ReadProduct(OperationDiagnosticLog diagnostics)
        {
            // The using block has an empty body, so whatever Prepare returns is disposed at once,
            // before the repository is opened.
            using (_workspace.Prepare(location, diagnostics))
            {
            }

            // This method opens the repository itself, so it is responsible for closing it.
            IConcurrentRepository repository = _workspace.Open(location.ProjectName);
            try
            {
                var reader = new ProductStructureReader(productName, _dtoConvertersProvider, _logger);
                productStructure = reader.Read(repository);
            }
            finally
            {
                // The repository is disposed in finally, whether ProductStructureReader.Read
                // returns or throws.
                repository.Dispose();
            }
        }
    }

    /// <summary>
    /// Подготавливает источник по <paramref name="location"/> и открывает на нем сеанс чтения.
    /// Если сеанс открыть не удалось, закрывает открытый репозиторий.
    /// </summary>
    private IEldezaReadSession OpenPreparedReadSession(
        RepositoryLocation location,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        // The same empty using as in ReadProduct: preparation finishes and its handle is released
        // before Open is called.
        using (_workspace.Prepare(location, operationDiagnosticLog))
        {
        }

        // On success this repository is not disposed here. It leaves the method inside the
        // returned session.
        IConcurrentRepository repository = _workspace.Open(location.ProjectName);
        try
        {
            return new EldezaReadSession(repository, _dtoConvertersProvider, _logger);
        }
        catch
        {
            // If the session constructor throws, nothing else holds the repository, so it is
            // disposed here and the exception is rethrown.
            repository.Dispose();
            throw;
        }
    }
}
