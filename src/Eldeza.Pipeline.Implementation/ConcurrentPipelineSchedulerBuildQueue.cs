/*
 * Holds pending build tasks once each, behind one lock, and hands them out lowest priority value
 * first. A HashSet rejects duplicates and a PriorityQueue orders them. Every add, take and clear
 * updates both together, so the set's count is also the number of queued tasks. The pause flag
 * makes TryTake report nothing without touching the contents, so tasks added while paused wait
 * until Resume.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.Implementation;

internal sealed class ConcurrentPipelineSchedulerBuildQueue
{
    private readonly Object _syncRoot = new();

    private readonly HashSet<IPipelineBuildTask> _hashSet = new();

    private readonly PriorityQueue<IPipelineBuildTask, Int32> _priorityQueue = new();

    private Boolean _paused;

    public Int64 Count
    {
        get
        {
            lock (_syncRoot)
            {
                return _hashSet.Count;
            }
        }
    }

    public void Pause()
    {
        lock (_syncRoot)
        {
            _paused = true;
        }
    }

    public void Resume()
    {
        lock (_syncRoot)
        {
            _paused = false;
        }
    }

    public Boolean TryTake([MaybeNullWhen(false)] out IPipelineBuildTask item)
    {
        lock (_syncRoot)
        {
            if (_paused)
            {
                item = null;
                return false;
            }

            // The task leaves the set as it leaves the queue, so an equal task can be added again
            // while this one is being built.
            if (_priorityQueue.TryDequeue(out item, out _))
            {
                _hashSet.Remove(item);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Потокобезопасно добавляет элемент в очередь, если такого элемента не существует.
    /// </summary>
    public Boolean TryAdd(IPipelineBuildTask item, Int32 priority, out Int32 count)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        lock (_syncRoot)
        {
            // An item equal to one already waiting is refused and leaves the queue unchanged. In
            // both outcomes count reports how many tasks are waiting after the call.
            if (_hashSet.Add(item))
            {
                _priorityQueue.Enqueue(item, priority);
                count = _hashSet.Count;
                return true;
            }

            count = _hashSet.Count;
            return false;
        }
    }

    /// <summary>
    /// Returns how many tasks were dropped, so the caller can take them off its own count.
    /// </summary>
    public Int32 Clear()
    {
        lock (_syncRoot)
        {
            var count = _hashSet.Count;
            _hashSet.Clear();
            _priorityQueue.Clear();
            return count;
        }
    }
}
