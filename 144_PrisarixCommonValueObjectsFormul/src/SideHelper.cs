using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

public static class SideHelper
{
    /// <summary>
    /// Built once and shared by every call to the helper.
    /// </summary>
    private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1);
}
