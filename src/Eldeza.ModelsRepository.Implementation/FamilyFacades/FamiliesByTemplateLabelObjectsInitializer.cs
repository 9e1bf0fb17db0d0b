using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;

using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <inheritdoc cref="IRepositoryCommonDataInitializer" />
[GeneratedProxy(typeof(CallLogger))]
internal sealed partial class FamiliesByTemplateLabelObjectsInitializer : IRepositoryCommonDataInitializer
{
}
