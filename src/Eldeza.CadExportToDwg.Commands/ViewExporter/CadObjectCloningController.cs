using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

/// <summary>
/// Контроллер клонирования <see cref="CadObject"/> в представлениях.
/// </summary>
internal sealed class CadObjectCloningController
{
    #region Private fields

    private readonly CadDatabaseCookie _destinationDatabase;
    private readonly IConcurrentBlockTableRecordsCloner _blockTableRecordsCloner;

    #endregion

    #region Constructors

    /// <summary>
    /// Инициализирует свежесозданный экземпляр <see cref="CadObjectCloningController"/>.
    /// </summary>
    /// <param name="destinationDatabase">Конечная <see cref="CadDatabaseCookie">база данных</see>.</param>
    /// <param name="blockTableRecordsCloner">Клонировщик блоков.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="destinationDatabase"/> или <paramref name="blockTableRecordsCloner"/> имеет значение NULL.
    /// </exception>
    public CadObjectCloningController(CadDatabaseCookie destinationDatabase, IConcurrentBlockTableRecordsCloner blockTableRecordsCloner)
    {
        Guard.ThrowIf.Argument.IsNull(blockTableRecordsCloner);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);

        _destinationDatabase = destinationDatabase;
        _blockTableRecordsCloner = blockTableRecordsCloner;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Пытается клонировать <see cref="IDbBlockTableRecord"/> с тем же именем
    /// по указанному идентификатору <paramref name="sourceRecordId"/> со всеми вложенными в него объектами <see cref="CadObject"/>.
    /// </summary>
    /// <remarks>
    /// Блоки, в которых есть <see cref="IDbProxyEntity"/> не будут клонированы, и мы будем использовать существующие блоки.
    /// </remarks>
    /// <param name="sourceRecordId">Идентификатор клонируемого <see cref="IDbBlockTableRecord"/>.</param>
    /// <param name="openService">Набор инструментов для открытия <see cref="CadObject"/>.</param>
    /// <param name="destinationRecordId">В случае успешного клонирования - идентификатор клонированного <see cref="IDbBlockTableRecord"/>.</param>
    /// <param name="isProxyMet">Признак того, что был найден прокси объект.</param>
    /// <returns>
    /// <c>True</c> - если клонирование <see cref="IDbBlockTableRecord"/> прошло успешно;
    /// <c>False</c> - если клонирование <see cref="IDbBlockTableRecord"/> завершилось неудачей.
    /// </returns>
    public bool TryCloneBlockTableRecordWithSameName(ObjectId sourceRecordId, OpenCadObjectService openService, out ObjectId destinationRecordId,
        out bool isProxyMet)
    {
        // A record that cannot be opened for read yields no database or name, so the method
        // reports failure with a null id and no proxy flag.
        if (!TryGetDatabaseAndBlockRecordName(sourceRecordId, openService, out CadDatabaseCookie? sourceDatabase, out string? blockRecordName))
        {
            destinationRecordId = ObjectId.Null;
            isProxyMet = false;
            return false;
        }

        // When the source block already lives in the destination database, nothing is copied and
        // the source id is returned as the destination id.
        if (sourceDatabase.Id.Equals(_destinationDatabase.Id))
        {
            destinationRecordId = sourceRecordId;
            isProxyMet = false;
            return true;
        }

        // DontCloneAnyBlock makes the cloner refuse blocks that contain proxy entities instead of
        // replacing them, so the existing block with that name is kept.
        bool result = _blockTableRecordsCloner.TryClone(sourceRecordId, sourceDatabase, blockRecordName, _destinationDatabase, openService,
            BlocksWithProxyCloningStrategy.DontCloneAnyBlock, out destinationRecordId);

        // Every failure of the cloner is reported as a proxy hit; the cloner's result does not
        // separate proxies from other causes.
        isProxyMet = !result;
        return result;
    }

    #endregion

    #region Private methods

    private static bool TryGetDatabaseAndBlockRecordName(ObjectId blockRecordId, OpenCadObjectService openService,
        [MaybeNullWhen(false)] out CadDatabaseCookie database, [MaybeNullWhen(false)] out string blockRecordName)
    {
        if (!openService.TryOpen(blockRecordId, OpenMode.ForRead, out IDbBlockTableRecord? blockTableRecord))
        {
            database = null;
            blockRecordName = null;
            return false;
        }

        // The cookie keeps the opened record alive until the database and name have been read, and
        // is disposed on return.
        using var cookie = blockTableRecord.ToCookie();
        database = blockTableRecord.GetDatabase();
        blockRecordName = blockTableRecord.Name;
        return true;
    }

    #endregion
}
