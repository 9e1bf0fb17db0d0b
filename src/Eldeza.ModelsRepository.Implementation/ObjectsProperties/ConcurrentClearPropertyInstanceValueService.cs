using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Clears the instance value of a family's property, so the property reads its default (or
/// formula) value again; a locked property refuses, as its <see cref="IPropertyInstance.ClearInstanceValue"/> does.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentClearPropertyInstanceValueService : IConcurrentClearPropertyInstanceValueService
{
    public void ClearPropertyInstanceValue(IFamily family, DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(family);
        family.GetProperty(fieldId).ClearInstanceValue();
    }
}
