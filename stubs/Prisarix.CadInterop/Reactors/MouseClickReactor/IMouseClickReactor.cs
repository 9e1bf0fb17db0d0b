// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's mouse click reactor contract.
namespace Prisarix.CadInterop.Reactors.MouseClickReactor
{
    /// <summary>
    /// Told when the user clicks in the drawing.
    /// </summary>
    public interface IMouseClickReactor
    {
        void OnMouseClicked(CadEnvironment cadEnvironment);
    }
}
