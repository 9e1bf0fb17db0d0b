using Prisarix.CadInterop;

namespace Eldeza.CadLoader
{
    /// <summary>
    /// Gives the host environment of the current DllMain call to what the DllMain lifetime resolves.
    /// </summary>
    public interface IDllMainCadEnvironmentProvider
    {
        /// <summary>
        /// Valid only while the DllMain call that created the provider runs.
        /// </summary>
        CadEnvironment CadEnvironment { get; }
    }
}
