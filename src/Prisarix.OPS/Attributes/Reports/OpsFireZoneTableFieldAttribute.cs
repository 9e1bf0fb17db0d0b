/*
 * Sealed marker attribute whose empty constructor leaves only the inherited ItemAttribute members.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports
{
    public sealed class OpsFireZoneTableFieldAttribute : ItemAttribute
    {
        public OpsFireZoneTableFieldAttribute() {}
    }
}
