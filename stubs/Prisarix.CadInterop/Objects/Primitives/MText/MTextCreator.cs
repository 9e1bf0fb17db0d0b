// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's multi-line text factory a custom entity draws with.
namespace Prisarix.CadInterop.Objects.Primitives.MText
{
    /// <summary>
    /// Lays every text out as it is given.
    /// </summary>
    public sealed class MTextCreator : IMTextCreator
    {
        public MTextCookie? TryCreate(MTextData data) => new(data);
    }
}
