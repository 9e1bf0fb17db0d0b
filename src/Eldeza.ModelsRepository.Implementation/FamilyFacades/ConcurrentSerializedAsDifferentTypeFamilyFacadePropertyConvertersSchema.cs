using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Interceptors;

using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <inheritdoc />
[GeneratedProxy(typeof(CallLogger))]
internal sealed partial class ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema :
    IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
{
}
