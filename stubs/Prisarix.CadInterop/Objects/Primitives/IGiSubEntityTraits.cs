// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the traits the next drawn primitives take.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The traits of a draw context, set through a cookie.
    /// </summary>
    public interface IGiSubEntityTraits : IEditableGiSubEntityTraits
    {
        /// <summary>
        /// Keeps the current traits; disposing the cookie gives them back.
        /// </summary>
        GiSubEntityTraitsCookie NewTraits();
    }
}
