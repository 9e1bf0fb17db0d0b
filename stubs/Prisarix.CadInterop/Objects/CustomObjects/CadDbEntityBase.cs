// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the base of a plug-in's custom drawn entities.
namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// A custom (plug-in defined) entity, a database object that is drawn.
    /// </summary>
    public abstract class CadDbEntityBase : CadDbObjectBase
    {
        protected CadDbEntityBase(ICadContext context)
            : base(context)
        {
        }
    }
}
