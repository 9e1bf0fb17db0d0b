// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the controller the host passes with a lock mode change.
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Lets a document manager reactor act on the lock mode change it is told of; the plug-in calls
    /// none of its members.
    /// </summary>
    public interface IDocManagerReactorController
    {
    }
}
