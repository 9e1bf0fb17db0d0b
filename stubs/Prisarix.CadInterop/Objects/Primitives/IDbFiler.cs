// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the filer a custom object's fields go through.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Reads and writes an object's fields in order.
    /// </summary>
    public interface IDbFiler
    {
        bool TryReadString(out string value);

        void WriteString(string value);
    }
}
