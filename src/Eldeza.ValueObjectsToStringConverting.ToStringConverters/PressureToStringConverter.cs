/*
 * Shows a pressure through its pascal component, rounded to at most three decimals and followed by
 * the localized pascal unit. The result matches what PascalToStringConverter gives for a bare
 * pascal.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PressureToStringConverter
    : ToStringConverter<Pressure>
{
    protected override string ConvertInner(Pressure pressure)
        => $"{pressure.Pascal.ValueInPascal().ToString("0.###;-0.###;0")} {Strings.Pa}";
}
