// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the callback the host runs in its own context.
namespace Prisarix.CadInterop
{
    /// <summary>
    /// Work the host runs in the CAD context with that call's environment.
    /// </summary>
    public delegate void CadEnvironmentAction(CadEnvironment environment);
}
