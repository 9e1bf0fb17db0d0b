using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DataValueFieldIdToStringConverter : ToStringConverter<DataValueFieldId>
{
    /// <summary>
    /// Like the other ids, every value field id is shown as an empty string.
    /// </summary>
    protected override string ConvertInner(DataValueFieldId id)
        => string.Empty;
}
