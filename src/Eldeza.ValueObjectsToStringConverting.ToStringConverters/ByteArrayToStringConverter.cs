using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ByteArrayToStringConverter : ToStringConverter<byte[]>
{
    /// <summary>
    /// Raw bytes are not shown, like the ids: every array gives an empty string.
    /// </summary>
    protected override string ConvertInner(byte[] bytes)
        => string.Empty;
}
