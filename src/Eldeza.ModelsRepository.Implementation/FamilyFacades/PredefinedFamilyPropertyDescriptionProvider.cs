using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <inheritdoc cref="IPredefinedFamilyPropertyDescriptionProvider" />
[GeneratedProxy(typeof(CallLogger))]
internal sealed partial class PredefinedFamilyPropertyDescriptionProvider : IPredefinedFamilyPropertyDescriptionProvider
{
}
