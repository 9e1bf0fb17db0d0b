// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's input context reactor contract.
namespace Prisarix.CadInterop.Reactors.InputContextReactors
{
    /// <summary>
    /// Told when a document's editor becomes idle and when it starts working again.
    /// </summary>
    public interface IInputContextReactor
    {
        void BeginQuiescentState(CadEnvironment cadEnvironment);

        void EndQuiescentState(CadEnvironment cadEnvironment);
    }
}
