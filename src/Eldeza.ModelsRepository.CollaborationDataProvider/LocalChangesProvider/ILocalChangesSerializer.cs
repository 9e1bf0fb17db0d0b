using System.Collections.Generic;
using Eldeza.Collaboration.VCS;
using Eldeza.DataStream;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;

/// <summary>
/// Записывает и читает идентификаторы транзакций локальных изменений проекта
/// </summary>
internal interface ILocalChangesSerializer
{
    /// <summary>
    /// Отступает в потоке на заданное число последних записанных идентификаторов
    /// </summary>
    void Rollback(ISeekableByMarkersDataStream dataStream, int rolledBackTransactionIdsCount);

    /// <summary>
    /// Записывает идентификаторы транзакций с текущей позиции потока
    /// </summary>
    void SerializeLocalChanges(ISeekableByMarkersDataStream dataStream, IEnumerable<TransactionId> transactionIds);

    /// <summary>
    /// Читает идентификаторы транзакций с текущей позиции до конца потока
    /// </summary>
    IReadOnlyList<TransactionId> DeserializeLocalChanges(ISeekableByMarkersDataStream dataStream);
}
