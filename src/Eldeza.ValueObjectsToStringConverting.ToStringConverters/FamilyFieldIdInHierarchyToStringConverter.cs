using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FamilyFieldIdInHierarchyToStringConverter : ToStringConverter<FamilyFieldIdInHierarchy>
{
    /// <summary>
    /// Like the other ids, every family field id is shown as an empty string.
    /// </summary>
    protected override string ConvertInner(FamilyFieldIdInHierarchy id)
        => string.Empty;
}
