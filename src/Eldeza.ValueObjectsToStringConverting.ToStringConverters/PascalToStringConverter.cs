/*
 * Formats a pascal value with at most three decimals, followed by a space and the localized pascal
 * unit. For example, 101325.4567 prints "101325.457".
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PascalToStringConverter
    : ToStringConverter<Pascal>
{
    /// <summary>
    /// The third format section makes a value that rounds to zero, such as -0.0004, print as "0"
    /// rather than "-0".
    /// </summary>
    protected override string ConvertInner(Pascal pascal)
        => $"{pascal.ValueInPascal().ToString("0.###;-0.###;0")} {Strings.Pa}";
}
