using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform;

/// <summary>
/// Checks on the environment the plug-in hands its reactors.
/// </summary>
public static class CadEnvironmentExtensions
{
    /// <summary>
    /// Throws when the environment is a default struct the plug-in did not make.
    /// </summary>
    public static void ThrowIfNotInitialized(this CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
    }
}
