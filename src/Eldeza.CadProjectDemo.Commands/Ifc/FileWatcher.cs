using System;
using System.ComponentModel;
using System.IO;
using System.Threading;

using Prisarix.Common;
using Prisarix.Scaffolding;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

/// <inheritdoc />
internal sealed class FileWatcher : Disposable, IFileWatcher
{
    private readonly FileWatcherCallbacks _callbacks;
    private readonly string _fileName;
    private readonly FileSystemWatcher _watcher;
    /// <summary>
    /// Counts callbacks that are running now, so disposal can wait until none is left.
    /// </summary>
    private int _activeCallbacks;
    /// <summary>
    /// Cleared before the watcher is stopped, so that events still in flight do nothing once
    /// disposal has begun.
    /// </summary>
    private bool _eventsRaisingEnabled = true;

    /// <param name="filePath">Path to an existing file for which the watching should be initialized</param>
    /// <param name="callbacks">Event callbacks, which will be invoked then the occurrence of events to watching object</param>
    public FileWatcher(string filePath, FileWatcherCallbacks callbacks)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);
        Guard.ThrowIf.Argument.IsNull(callbacks);

        _callbacks = callbacks;
        _fileName = Path.GetFileName(filePath);
        _watcher = CreateWatcher(filePath);
    }

    /// <summary>
    /// A buffer overflow means events were lost; a Win32 error is taken as the watched directory
    /// going away.
    /// </summary>
    private static FileWatcherError ClassifyError(Exception? fileSystemWatcherException)
        => fileSystemWatcherException switch
        {
            InternalBufferOverflowException => FileWatcherError.EventBufferOverflow,
            Win32Exception => FileWatcherError.DirectoryUnavailable,
            _ => FileWatcherError.Unknown
        };

    private FileSystemWatcher CreateWatcher(string filePath)
    {
        // The watcher observes the parent directory filtered to one file name, so a file that is
        // deleted and then recreated is still reported.
        var watcher = new FileSystemWatcher(Path.GetDirectoryName(filePath) ?? string.Empty)
        {
            NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite,
            Filter = _fileName
        };

        watcher.Changed += OnChangedOrCreated;
        // A recreated file is reported as a change, because callers only need to know that the
        // content may differ.
        watcher.Created += OnChangedOrCreated;
        watcher.Deleted += OnDeleted;
        watcher.Renamed += OnRenamed;
        watcher.Error += OnError;
        watcher.EnableRaisingEvents = true;

        return watcher;
    }

    private void OnChangedOrCreated(object sender, FileSystemEventArgs eventArgs)
    {
        TryExecuteCallback(_callbacks.OnChanged);
    }

    private void OnDeleted(object sender, FileSystemEventArgs eventArgs)
    {
        TryExecuteCallback(_callbacks.OnDeleted);
    }

    private void OnRenamed(object sender, RenamedEventArgs eventArgs)
    {
        TryExecuteCallback(_callbacks.OnRenamed);
    }

    private void OnError(object sender, ErrorEventArgs eventArgs)
    {
        var error = eventArgs.GetException();
        var errorKind = ClassifyError(error);

        // The error kind is computed outside the guarded callback, so it is classified even when
        // events are already disabled.
        TryExecuteCallback(() => _callbacks.OnError(errorKind));
    }

    private void TryExecuteCallback(Action callback)
    {
        // The scope is entered before the flag is read, so disposal either sees this callback
        // counted or the callback sees the flag cleared; the reverse order would let a callback
        // run after disposal has finished waiting.
        using var scope = new ActiveCallbackScope(this);

        if (!Volatile.Read(in _eventsRaisingEnabled))
        {
            return;
        }

        callback();
    }

    /// <inheritdoc />
    protected override void FreeManagedResources()
    {
        // The order matters: first stop new callbacks, then wait for running ones, then detach
        // handlers, so no callback runs against a disposed watcher.
        StopRaisingEvents();
        // This spins on the calling thread, so disposing from inside a callback would never
        // return, because that callback is still counted.
        SpinWait.SpinUntil(() => Volatile.Read(in _activeCallbacks) == 0);

        _watcher.Changed -= OnChangedOrCreated;
        _watcher.Created -= OnChangedOrCreated;
        _watcher.Deleted -= OnDeleted;
        _watcher.Renamed -= OnRenamed;
        _watcher.Error -= OnError;
        _watcher.Dispose();
    }

    private void StopRaisingEvents()
    {
        Volatile.Write(ref _eventsRaisingEnabled, false);

        try
        {
            _watcher.EnableRaisingEvents = false;
        }
        catch
        {
            // The watcher should stop event handling on a disposing stage but its flag of raising can't be set because
            // the handle of an underneath operating system file watcher is already closed. After that disabling the
            // raising of events throws an exception. So the best approach here is to suppress all exceptions at this
            // point, because this object already uses a different way to stop event handling on disposing stage.
        }
    }

    /// <summary>
    /// A ref struct cannot be boxed or kept past the call, so the counter is always decremented
    /// when the callback scope ends.
    /// </summary>
    private readonly ref struct ActiveCallbackScope
    {
        private readonly FileWatcher _owner;

        public ActiveCallbackScope(FileWatcher owner)
        {
            Guard.ThrowIf.Argument.IsNull(owner);

            _owner = owner;

            Interlocked.Increment(ref _owner._activeCallbacks);
        }

        public void Dispose()
        {
            Interlocked.Decrement(ref _owner._activeCallbacks);
        }
    }
}
