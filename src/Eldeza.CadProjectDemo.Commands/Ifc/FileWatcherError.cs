/*
 * Error kinds for a file watcher: unavailable directory, event buffer overflow, or unknown.
 */
namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal enum FileWatcherError
{
    DirectoryUnavailable,
    EventBufferOverflow,
    Unknown
}
