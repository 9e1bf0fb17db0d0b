// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how a grip is drawn.
namespace Prisarix.CadInterop.CustomGrip
{
    public enum GripDrawType
    {
        Warm,
        Hot,
        Hover,
        DragImage
    }
}
