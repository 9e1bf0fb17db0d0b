using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DataReferenceFieldIdToStringConverter : ToStringConverter<DataReferenceFieldId>
{
    /// <summary>
    /// Like the other ids, every reference field id is shown as an empty string.
    /// </summary>
    protected override string ConvertInner(DataReferenceFieldId id)
        => string.Empty;
}
