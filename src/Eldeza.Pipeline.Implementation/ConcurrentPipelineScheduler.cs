using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Scaffolding;

namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// Runs queued build tasks on up to eight thread-pool workers; the task count and two events let
/// callers wait for both the queue and the workers to finish.
/// </summary>
internal sealed class ConcurrentPipelineScheduler : Disposable
{
    private const Int32 MaxDegreeOfParallelism = 8;
    private const Int32 TryTakeFromQueueMaxAttempts = 10;
    /// <summary>
    /// One worker per five queued tasks, at least one and at most eight: 23 tasks start four
    /// workers, 100 start eight.
    /// </summary>
    private const Int32 TasksExceedFactor = 5;

    private readonly ConcurrentPipelineSchedulerBuildQueue _queue = new();

    private readonly ManualResetEventSlim _pipelineFinishedEvent = new(initialState: true);

    private readonly ManualResetEventSlim _threadsFinished = new(initialState: true);

    private Int32 _taskInQueueCount;

    private readonly Object _taskInQueueCountLock = new();

    private Int64 _threadCount;

    private volatile Boolean _stopped;

    private readonly Action? _onQueueDrained;
    public ConcurrentPipelineScheduler(Action? onQueueDrained)
    {
        _onQueueDrained = onQueueDrained;
    }

    public Int32 QueuedTaskCount => Volatile.Read(ref _taskInQueueCount);

    public void Enqueue(IEnumerable<IPipelineBuildTask> getItemsForBuild, Int32 priority)
    {
        Guard.ThrowIf.Argument.IsNull(getItemsForBuild, nameof(getItemsForBuild));

        foreach (var item in getItemsForBuild)
        {
            Enqueue(item, priority);
        }
    }

    private void Enqueue(IPipelineBuildTask item, Int32 priority)
    {
        if (_stopped)
        {
            return;
        }

        // A task already in the queue is rejected, so each task is built at most once per enqueue
        // round.
        if (_queue.TryAdd(item, priority, out var count))
        {
            ChangeTasksInQueueCount(1);
        }
        else
        {
            // The equals work result already in conveyor, or other thread already enqueued similar work,
            // skip enqueueing, because duplicate in conveyor leads to recalc all blocks after requested.
            item.Return();
        }
    }

    private void StartThreads(Int64 queueCount)
    {
        // Example: 12 tasks give 2 workers; 3 tasks give 0, raised to 1 below.
        var threadCount = queueCount / TasksExceedFactor;

        threadCount = threadCount is 0 ? 1 : threadCount;

        for (Int32 i = 0; i < threadCount && i < MaxDegreeOfParallelism; i++)
        {
            // Counted before queueing the work item, so the last worker to exit is the only one
            // that sets the event.
            Interlocked.Increment(ref _threadCount);

            _threadsFinished.Reset();

            ThreadPool.QueueUserWorkItem(
                ctx => BuildLoop(ctx), // предотвращаем боксинг
                this,
                preferLocal: false
            );
        }
    }

    /// <summary>
    /// Built-in loop
    /// takes from a queue of blocks to be built
    /// works with them
    /// until there are no more blocks left in the queue
    /// for a limited number of consecutive attempts
    /// </summary>
    private static void BuildLoop(ConcurrentPipelineScheduler scheduler)
    {
        Int32 atmpts = 0;

        // A worker exits only after ten empty takes in a row; any successful take resets the
        // streak.
        while (atmpts < TryTakeFromQueueMaxAttempts)
        {
            if (scheduler._queue.TryTake(out var entry))
            {
                scheduler.Process(entry);
                atmpts = 0;

                // Returned only after Build and the count decrement, so the task is released once
                // its work is accounted for.
                entry.Return();
            }
            else
            {
                atmpts++;
            }
        }

        // The last worker to leave signals that no thread is running, which Pause and
        // WaitAllBlocksFinish rely on.
        if (Interlocked.Decrement(ref scheduler._threadCount) == 0)
        {
            scheduler._threadsFinished.Set();
        }
    }

    private void Process(IPipelineBuildTask entry)
    {
        try
        {
            entry.Build();
        }
        finally
        {
            // Decremented even when Build throws, so waiters are never stuck on a failed task.
            DecrementTasksInQueueCount();
        }
    }

    /// <summary>
    /// Changes the count and the finished event together, so that a worker taking a task before its
    /// enqueuer counted it, or setting the event between another enqueuer's count and reset, leaves
    /// the event as the count says: set at zero, reset otherwise.
    /// </summary>
    private Boolean ChangeTasksInQueueCount(Int32 delta)
    {
        lock (_taskInQueueCountLock)
        {
            var count = _taskInQueueCount += delta;

            if (count == 0)
            {
                _pipelineFinishedEvent.Set();
            }
            else
            {
                _pipelineFinishedEvent.Reset();
            }

            return count == 0;
        }
    }

    private void DecrementTasksInQueueCount(Int32 count = 1)
    {
        if (ChangeTasksInQueueCount(-count))
        {
            // Stop can call this with a count of zero; the callback fires only when tasks were
            // actually removed.
            if (_onQueueDrained is not null && count > 0)
            {
                _onQueueDrained();
            }
        }
    }

    public void WaitAllBlocksFinish()
    {
        // Workers are waited for first, so a drained queue is not reported while a worker is still
        // running.
        _threadsFinished.Wait();
        _pipelineFinishedEvent.Wait();
    }

    public Boolean WaitQueueDrained(TimeSpan timeout) => _pipelineFinishedEvent.Wait(timeout);

    public void Stop()
    {
        if (_stopped)
        {
            return; //already stopped
        }

        _stopped = true;

        // Cleared tasks are never built, so their count is subtracted in one step to release
        // waiters.
        var count = _queue.Clear();

        DecrementTasksInQueueCount(count);
    }

    /// <summary>
    ///  might be called from the UI thread, so be as fast as possible
    /// </summary>
    public void Pause()
    {
        _queue.Pause();
        // Returns only after every worker has left its loop; paused workers get no items and run
        // out of attempts.
        _threadsFinished.Wait();
    }

    public void Resume()
    {
        _queue.Resume();

        var queueCount = _queue.Count; // оцениваем количество задач в очереди

        // Resume must follow a Pause that has completed, otherwise extra workers would be started.
        Guard.ThrowIf.Invariant.Failed(Interlocked.Read(ref _threadCount) == 0, "Thread count should be 0");

        StartThreads(queueCount);
    }

    protected override void FreeManagedResources()
    {
        // Stop empties the queue first so the wait below ends once the running builds complete.
        Stop();
        WaitAllBlocksFinish();
        _pipelineFinishedEvent.Dispose();
    }
}
