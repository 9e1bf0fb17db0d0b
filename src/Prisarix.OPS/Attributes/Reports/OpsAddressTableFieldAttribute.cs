/*
 * Unsealed marker attribute over ItemAttribute, adding no state or constructor arguments.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports
{
    public class OpsAddressTableFieldAttribute : ItemAttribute
    {
        public OpsAddressTableFieldAttribute()
        {
        }
    }
}
