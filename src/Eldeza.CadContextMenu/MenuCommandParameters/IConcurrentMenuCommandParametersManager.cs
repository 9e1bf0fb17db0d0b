/*
 * Contract for passing parameter objects between callers: push one, then try to take one back by
 * its reference type, with the out value possibly null when false is returned.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadContextMenu.MenuCommandParameters;

public interface IConcurrentMenuCommandParametersManager
{
    void PushParameters(IMenuCommandParameters parameters);
    bool TryPopParameters<T>([MaybeNullWhen(false)] out T parameters) where T : class, IMenuCommandParameters;
}
