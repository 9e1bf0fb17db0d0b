// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the priorities of the host's dispatcher.
namespace Prisarix.CadInterop
{
    /// <summary>
    /// Host work kinds: plug-in operations, host system calls and user-idle work.
    /// </summary>
    public enum PrisarixDispatcherPriority
    {
        Operation,
        System,
        User
    }
}
