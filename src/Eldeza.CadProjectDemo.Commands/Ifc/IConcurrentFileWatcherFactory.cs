/*
 * Creates a file watcher for a full path, wired to the given callbacks.
 */
namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal interface IConcurrentFileWatcherFactory
{
    IFileWatcher Create(string fullPath, FileWatcherCallbacks callbacks);
}
