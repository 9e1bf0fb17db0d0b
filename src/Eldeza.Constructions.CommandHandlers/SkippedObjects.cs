using System.Collections.Generic;
using System.Linq;
using Eldeza.Constructions.CommandHandlers.Resources;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// The objects a binding or mapping handler skipped, gathered by reason, and the messages that report them
/// (written from the handlers that fill it; no file held it).
/// </summary>
internal sealed class SkippedObjects
{
    private readonly List<(string? Reason, List<string> ObjectNames)> _byReason = new();
    private int _notFoundCount;

    /// <summary>
    /// Whether nothing was skipped.
    /// </summary>
    internal bool IsEmpty => _byReason.Count == 0 && _notFoundCount == 0;

    /// <summary>
    /// Records an object skipped for the reason given (none when the reason is unknown).
    /// </summary>
    internal void Add(string? reason, string objectName)
    {
        int index = _byReason.FindIndex(entry => entry.Reason == reason);
        if (index < 0)
        {
            _byReason.Add((reason, new List<string> { objectName }));
            return;
        }
        _byReason[index].ObjectNames.Add(objectName);
    }

    /// <summary>
    /// Records an object that could not be found (it has no name to report).
    /// </summary>
    internal void AddNotFound()
    {
        _notFoundCount++;
    }

    /// <summary>
    /// One message a reason, naming its objects (a name met more than once with its count), and one for the objects not found.
    /// </summary>
    internal IReadOnlyList<string> Describe()
    {
        List<string> messages = new();
        foreach ((string? reason, List<string> objectNames) in _byReason)
        {
            string names = string.Join(", ", objectNames.GroupBy(name => name)
                .Select(group => group.Count() == 1 ? group.Key : Strings.ObjectNameWithCount(group.Key, group.Count())));
            messages.Add(reason is null ? names : Strings.NamedError(names, reason));
        }
        if (_notFoundCount > 0)
        {
            messages.Add(Strings.ObjectNameWithCount(Strings.ObjectUnavailable, _notFoundCount));
        }
        return messages;
    }
}
