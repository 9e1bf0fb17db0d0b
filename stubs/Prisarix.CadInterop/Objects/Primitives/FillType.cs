// Stand-in for the CAD host's interop library (Prisarix.CadInterop): whether closed primitives are filled.
namespace Prisarix.CadInterop.Objects.Primitives
{
    public enum FillType
    {
        Never,
        Always
    }
}
