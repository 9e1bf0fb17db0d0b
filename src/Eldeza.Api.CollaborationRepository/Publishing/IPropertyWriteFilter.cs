using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.Model;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Решает, какие свойства записываются в репозиторий.
/// </summary>
internal interface IPropertyWriteFilter
{
    bool IsValueUnchanged(IExchangePropertyValue exchangeValue, IPropertyInstance propertyInstance);
}
