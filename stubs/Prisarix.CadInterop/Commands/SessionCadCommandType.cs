// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the kinds of application (session) commands.
namespace Prisarix.CadInterop.Commands
{
    /// <summary>
    /// How the host runs a session command.
    /// </summary>
    public enum SessionCadCommandType
    {
        Modal,
        Transparent
    }
}
