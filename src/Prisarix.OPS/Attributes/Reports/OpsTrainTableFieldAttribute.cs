/*
 * Sealed marker attribute; applying it passes no arguments and stores nothing new.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Attributes.Reports
{
    public sealed class OpsTrainTableFieldAttribute : ItemAttribute
    {
        public OpsTrainTableFieldAttribute() {}
    }
}
