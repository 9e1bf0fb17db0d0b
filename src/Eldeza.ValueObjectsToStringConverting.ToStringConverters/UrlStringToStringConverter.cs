/*
 * After the guard rejects a null wrapper, returns the Url text held by the UrlString exactly as
 * stored.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class UrlStringToStringConverter
    : ToStringConverter<UrlString>
{
    protected override string ConvertInner(UrlString urlString)
    {
        Guard.ThrowIf.Argument.IsNull(urlString, nameof(urlString));

        return urlString.Url;
    }
}
