using System;

using Prisarix.Common;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

/// <summary>
/// Represents a set of callbacks for file wrapper wrapping a <see cref="FileSystemWatcher" />
/// </summary>
internal sealed class FileWatcherCallbacks
{
    /// <param name="onChanged">
    /// Callback that conceptually represents an event <see cref="FileSystemWatcher.Changed"/> but
    /// <see cref="FileSystemWatcher.Created"/> event also leads to calling of it
    /// </param>
    /// <param name="onDeleted">Event callback represents an event <see cref="FileSystemWatcher.Deleted" /></param>
    /// <param name="onRenamed">Event callback represents an event <see cref="FileSystemWatcher.Renamed" /></param>
    /// <param name="onError">Event callback represents an event <see cref="FileSystemWatcher.Error" /></param>
    public FileWatcherCallbacks(Action onChanged, Action onDeleted, Action onRenamed, Action<FileWatcherError> onError)
    {
        // All four callbacks are required, so the watcher can invoke them without null checks.
        Guard.ThrowIf.Argument.IsNull(onChanged);
        Guard.ThrowIf.Argument.IsNull(onDeleted);
        Guard.ThrowIf.Argument.IsNull(onRenamed);
        Guard.ThrowIf.Argument.IsNull(onError);

        OnChanged = onChanged;
        OnDeleted = onDeleted;
        OnRenamed = onRenamed;
        OnError = onError;
    }

    public Action OnChanged { get; }

    public Action OnDeleted { get; }

    public Action OnRenamed { get; }

    public Action<FileWatcherError> OnError { get; }
}
