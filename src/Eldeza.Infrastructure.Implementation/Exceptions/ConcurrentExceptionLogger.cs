/*
 * Reports exceptions that are posted from any thread through a single background loop, which the
 * constructor starts. Post enqueues the exception with optional extra information and signals an
 * AutoResetEvent. LoopAsync drains the queue: for each item it logs the exception, collects
 * additional information, builds a BugInformation and sends it, then waits on the event again.
 * DisposeAsync sets the disposing flag and wakes the loop, then awaits it. As a result, items
 * already queued are still processed before the event and task are disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Infrastructure.Implementation.FeedbackBugSending;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Infrastructure.Implementation.Exceptions;

/// <summary>
/// Докладывает исключения в реестр ошибок.
/// </summary>
public sealed class ConcurrentExceptionLogger : IConcurrentExceptionLogger, IAsyncDisposable
{
    private readonly IExceptionInformationBuilder _exceptionInformationBuilder;
    private readonly IAdditionalInformationCollector _additionalInformationCollector;
    private readonly IConcurrentFeedbackAndBugSenderService _feedbackAndBugSenderService;
    private readonly ILogger _logger;
    private readonly Task _task;
    /// <summary>
    /// The second element of each pair is null when Post is called without additional information.
    /// </summary>
    private readonly ConcurrentQueue<(Exception, AdditionalInformation)> _queue = new();
    /// <summary>
    /// A Set that arrives while the loop is draining leaves the event signaled, so the next WaitOne
    /// returns at once and the new item is not missed.
    /// </summary>
    private readonly AutoResetEvent _event = new(false);
    /// <summary>
    /// The flag is volatile because Post, DisposeAsync and the background loop read or write it
    /// from different threads.
    /// </summary>
    private volatile bool _disposing;

    /// <summary>
    /// Инициализирует объект типа <see cref="ConcurrentExceptionLogger"/>.
    /// </summary>
    /// <param name="exceptionInformationBuilder">Объект для генерации <see cref="BugInformation"/>.</param>
    /// <param name="additionalInformationCollector">Сервис по сбору дополнительной информации для обращения в техническую поддержку.</param>
    /// <param name="feedbackAndBugSenderService">Сервис отправки обращений пользователей.</param>
    /// <param name="logger">Логгер.</param>
    public ConcurrentExceptionLogger(
        IExceptionInformationBuilder exceptionInformationBuilder,
        IAdditionalInformationCollector additionalInformationCollector,
        IConcurrentFeedbackAndBugSenderService feedbackAndBugSenderService,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        Guard.ThrowIf.Argument.IsNull(feedbackAndBugSenderService, nameof(feedbackAndBugSenderService));
        Guard.ThrowIf.Argument.IsNull(exceptionInformationBuilder, nameof(exceptionInformationBuilder));
        Guard.ThrowIf.Argument.IsNull(additionalInformationCollector, nameof(additionalInformationCollector));
        _logger = logger;
        _feedbackAndBugSenderService = feedbackAndBugSenderService;
        _exceptionInformationBuilder = exceptionInformationBuilder;
        _additionalInformationCollector = additionalInformationCollector;
        // The loop starts immediately on the thread pool and runs until disposal.
        _task = Task.Run(LoopAsync);
    }
        
    /// <summary>
    /// Ставит в очередь на добавление в реестр ошибок.
    /// </summary>
    /// <param name="exception">Исключение.</param>
    /// <param name="additionalInformation">Дополнительная информация.</param>
    public void Post(Exception exception, AdditionalInformation additionalInformation = default)
    {
        Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));
        // Once disposal has begun, new exceptions are dropped without logging.
        if (_disposing)
        {
            return;
        }
            
        _queue.Enqueue((exception, additionalInformation));
        // Setting the event after enqueueing guarantees that the woken loop finds the item.
        _event.Set();
    }

    private async Task LoopAsync()
    {
        while (true)
        {
            while (_queue.TryDequeue(out var item))
            {
                _logger.Error(item.Item1.ToString());

                try
                {
                    var result = await _additionalInformationCollector.CollectAsync(item.Item1).ConfigureAwait(false);
                    // The caller's information is merged into the collected result before the
                    // cancel check.
                    if (item.Item2 is not null)
                    {
                        result = result.Add(item.Item2);
                    }

                    // A canceled result means the exception is only logged here and no bug is
                    // sent.
                    if (result.IsCanceled)
                    {
                        continue;
                    }

                    var info = _exceptionInformationBuilder.BuildInformation(item.Item1, result.Information);

                    await _feedbackAndBugSenderService.SendBugAsync(info).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // An exception from collection, building or sending loses only this report; the
                    // loop goes on with the queued items.
                    _logger.Error(e.ToString());
                }
            }

            // The loop exits only when disposal was requested and nothing is left in the queue;
            // otherwise it sleeps until the next signal.
            if (_disposing && !_queue.Any())
            {
                return;
            }

            // WaitOne blocks the thread-pool thread synchronously until Post or DisposeAsync sets
            // the event.
            _event.WaitOne();
        }
    }

    public async ValueTask DisposeAsync()
    {
        _disposing = true;
        _event.Set();
        // Awaiting the loop means DisposeAsync completes only after every remaining queued report
        // has been handled.
        await _task.ConfigureAwait(false);
        try
        {
            // Errors from disposing the task or the event are logged rather than thrown to the
            // caller.
            _task.Dispose();
            _event.Dispose();
        }
        catch (Exception e)
        {
            _logger.Error(e.ToString());
        }
    }
}
