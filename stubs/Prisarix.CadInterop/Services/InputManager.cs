// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's prompt service.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Prompts the user for points, angles, words and text. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class InputManager
    {
    }
}
