/*
 * Sealed marker attribute with no properties of its own, only an empty parameterless constructor.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports
{
    public sealed class OpsNotifierFireZoneTableFieldAttribute : ItemAttribute
    {
        public OpsNotifierFireZoneTableFieldAttribute()
        {
        }
    }
}
