/*
 * Counts the operations in the repository's local uncommitted transactions, read through a VCS
 * read connection. When Information logging is enabled, it also logs a fixed-width table with one
 * row per transaction and a total. The returned count is the sum of operations, not the number of
 * transactions.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Text;
using Eldeza.Api.CollaborationRepository.Logging;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Api.CollaborationRepository.Extensibility;

/// <summary>
/// Финальный класс.
/// </summary>
internal sealed class UncommittedChangesAnalyzer : IUncommittedChangesAnalyzer
{
    private readonly ICollaborationLogger _logger;

    /// <summary>
    /// Создает анализатор.
    /// </summary>
    /// <param name="logger">Журнал событий контура коллаборации; обязательный параметр.</param>
    public UncommittedChangesAnalyzer(ICollaborationLogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
    }

    /// <inheritdoc />
    //Логгировать локализовать не нужно
    [System.ComponentModel.Localizable(false)]
    public int CountUncommittedChanges(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        var changesCount = 0;
        using IVCSReadConnection connection = ((IConcurrentVCSRepository)repository).VCSReadConnection();
        ConstantList<Transaction> localUncommittedChanges = connection.LocalUncommittedChanges();

        // The builder is created only when Information is enabled, so table formatting is skipped
        // otherwise. A null builder works as the off flag in the checks below.
        var stringBuilder = _logger.IsEnabled(CollaborationLogLevel.Information) ? new StringBuilder() : null;

        if (stringBuilder is not null)
        {
            // The columns are ID left-aligned in 35 characters, description in 20, and count
            // right-aligned in 10. With two spaces the row is 67 characters, matching the
            // separator below.
            stringBuilder.Append($"{"ID",-35} {"Описание",-20} {"Изменения",10}\n");
        }

        foreach (Transaction? tx in localUncommittedChanges)
        {
            // For example, transactions with 3 and 5 operations give a count of 8.
            changesCount += tx.Operations.Count;

            if (stringBuilder is not null)
            {
                string description = tx.Description.ToString()!;
                stringBuilder.Append($"{tx.Id,-35} {description,-20} {tx.Operations.Count,10}\n");
            }
        }

        if (stringBuilder is not null)
        {
            stringBuilder.Append(new string('-', 67) + "\n");
            // The label is padded to 57 characters and the total to 10, so the total lines up
            // under the count column (57 + 10 = 67).
            stringBuilder.Append($"{"ВСЕГО:",-57}{changesCount,10}\n");

            _logger.Log(CollaborationLogLevel.Information, "\n\n{Table}\n\n", stringBuilder.ToString());
        }

        // The count is returned whether or not logging is enabled. It is 0 when there are no
        // uncommitted transactions.
        return changesCount;
    }
}
