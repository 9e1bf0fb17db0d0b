/*
 * Sealed ItemAttribute subclass with no fields; its parameterless constructor does nothing extra.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports
{
    public sealed class OpsManualFireAlarmTableFieldAttribute : ItemAttribute
    {
        public OpsManualFireAlarmTableFieldAttribute() { }
    }
}
