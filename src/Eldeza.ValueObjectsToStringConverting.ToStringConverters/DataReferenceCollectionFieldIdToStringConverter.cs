using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DataReferenceCollectionFieldIdToStringConverter : ToStringConverter<DataReferenceCollectionFieldId>
{
    /// <summary>
    /// Like the other ids, every reference collection field id is shown as an empty string.
    /// </summary>
    protected override string ConvertInner(DataReferenceCollectionFieldId id)
        => string.Empty;
}
