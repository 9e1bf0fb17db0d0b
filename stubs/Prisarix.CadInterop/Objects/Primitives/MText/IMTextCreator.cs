// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's multi-line text factory.
namespace Prisarix.CadInterop.Objects.Primitives.MText
{
    public interface IMTextCreator
    {
        /// <summary>
        /// Lays the text out; null when the host cannot make it.
        /// </summary>
        MTextCookie? TryCreate(MTextData data);
    }
}
