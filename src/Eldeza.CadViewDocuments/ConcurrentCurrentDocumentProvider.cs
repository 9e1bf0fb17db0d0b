/*
 * Tracks the database id of the active document and maps it to a view id on request. Activation
 * events make the id from the last event in a pack current. Deactivation events clear it when any
 * event in the pack names the current id. InitializeCurrentDocument sets it only when nothing is
 * current yet. Writers take _syncRoot, while readers copy the field once without the lock and let
 * the document container decide whether that id belongs to a loaded view.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Extensions;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Возможно содержащий ссылку на документ к просмотру,
/// но никогда не содержащий ссылку на вложенный документ,
/// являющийся частью ВВБ (видового блока).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentCurrentDocumentProvider : IConcurrentCurrentDocumentProvider,
    IConcurrentCurrentDocumentInitializer,
    IConcurrentEventSubscriber<Object, DocumentActivatedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy
    >,
    IConcurrentEventSubscriber<Object, DocumentToBeDeactivatedEventArgs, IStraightPublishStrategy,
        IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly Object _syncRoot = new();
    /// <summary>
    /// Null means there is no current document; a value is set only by the activation handler and
    /// the initializer.
    /// </summary>
    private CadDatabaseId? _databaseId;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="documentContainer">Контейнер загруженных DWG документов к просмотру</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="documentContainer"/> равен <see langword="null"/>.
    /// </exception>
    public ConcurrentCurrentDocumentProvider(IConcurrentReadOnlyDwgViewDocumentContainer documentContainer)
    {
        Guard.ThrowIf.Argument.IsNull(documentContainer);

        _documentContainer = documentContainer;
    }

    /// <inheritdoc />
    public Boolean TryGetCurrentDocument(out ViewId viewId)
    {
        // Read once into a local so that the null check and the container lookup use the same
        // value even if an event changes the field meanwhile.
        var databaseId = _databaseId;
        if (databaseId is null)
        {
            viewId = ViewId.Empty;
            return false;
        }

        return _documentContainer.TryGetViewId(databaseId, out viewId);
    }

    /// <inheritdoc />
    public Boolean TryGetCurrentDocumentIfSameId(CadDatabaseId databaseId, out ViewId viewId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);

        var currentDatabaseId = _databaseId;
        // Equals is called on the non-null argument, so a null current id yields false with
        // ViewId.Empty.
        if (!databaseId.Equals(currentDatabaseId))
        {
            viewId = ViewId.Empty;

            return false;
        }

        return _documentContainer.TryGetViewId(databaseId, out viewId);
    }

    /// <inheritdoc />
    public Task OnRaise(EventPack<DocumentActivatedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // текущим становится активная база последнего события
        if (pack.IsEmpty())
        {
            return Task.CompletedTask;
        }

        lock (_syncRoot)
        {
            // Only the last event counts: a pack activating A and then B leaves B current.
            _databaseId = pack[pack.Count - 1].EventArgs.DatabaseId;
        }

        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task OnRaise(EventPack<DocumentToBeDeactivatedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        lock (_syncRoot)
        {
            // Cleared only when a deactivated database is the current one; deactivating another
            // document keeps the current id.
            if (_databaseId is not null && pack.Any(eventMessage => eventMessage.EventArgs.DatabaseId.Equals(_databaseId)))
            {
                _databaseId = null;
            }
        }

        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public void InitializeCurrentDocument(CadDatabaseId databaseId)
    {
        lock (_syncRoot)
        {
            // инициализация происходит, только если текущий документ
            // ещё не выставлен
            if (_databaseId is null)
            {
                _databaseId = databaseId;
            }
        }
    }
}
