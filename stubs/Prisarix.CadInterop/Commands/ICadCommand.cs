// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a command the plug-in registers with the host.
namespace Prisarix.CadInterop.Commands
{
    /// <summary>
    /// The host knows a command by its group and name.
    /// </summary>
    public interface ICadCommand
    {
        string Group { get; }

        string Name { get; }

        string Description { get; }
    }
}
