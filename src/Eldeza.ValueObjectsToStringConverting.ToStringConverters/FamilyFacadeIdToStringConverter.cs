using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FamilyFacadeIdToStringConverter : ToStringConverter<FamilyFacadeId>
{
    /// <summary>
    /// Like the other ids, every family facade id is shown as an empty string.
    /// </summary>
    protected override string ConvertInner(FamilyFacadeId id)
        => string.Empty;
}
