/*
 * Unsealed marker attribute; it adds nothing to ItemAttribute, so subclasses may extend it.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports
{
    public class OpsExtendedCableDicFieldAttribute : ItemAttribute
    {
        public OpsExtendedCableDicFieldAttribute() { }
    }
}
