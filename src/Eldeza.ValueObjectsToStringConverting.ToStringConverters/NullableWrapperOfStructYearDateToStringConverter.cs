/*
 * Shows the wrapped year date through its own ToString, or an empty string when the wrapper holds
 * no value. The null-conditional call means an empty wrapper never reaches ToString.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NullableWrapperOfStructYearDateToStringConverter
    : ToStringConverter<NullableWrapperOfStruct<YearDate>>
{
    protected override string ConvertInner(NullableWrapperOfStruct<YearDate> wrapper)
        => wrapper.Value?.ToString() ?? string.Empty;
}
