using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TypeDefinitionIdToStringConverter : ToStringConverter<TypeDefinitionId>
{
    /// <summary>
    /// Like the other ids, every type definition id is shown as an empty string.
    /// </summary>
    protected override string ConvertInner(TypeDefinitionId id)
        => string.Empty;
}
