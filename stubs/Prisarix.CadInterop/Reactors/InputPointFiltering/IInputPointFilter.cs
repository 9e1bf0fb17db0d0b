// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a filter the host asks about each point the cursor gives in a document.
namespace Prisarix.CadInterop.Reactors.InputPointFiltering
{
    /// <summary>
    /// Takes the point the cursor gives and answers whether and how it is replaced.
    /// </summary>
    public interface IInputPointFilter
    {
        InputPointFilterResult ProcessInputPoint(CadEnvironment cadEnvironment, InputPointFilterParameters parameters);
    }
}
