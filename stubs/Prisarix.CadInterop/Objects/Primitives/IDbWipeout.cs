// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a wipeout, the entity that masks what lies under it.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A wipeout entity; the stand-in's drawings make none.
    /// </summary>
    public interface IDbWipeout : ICadDbEntity
    {
    }
}
