/*
 * Sealed ItemAttribute subclass carrying no data beyond what the base class holds.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports
{
    public sealed class OpsTableCablingFieldAttribute : ItemAttribute
    {
        public OpsTableCablingFieldAttribute() { }
    }
}
