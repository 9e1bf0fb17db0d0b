using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.FamiliesByTemplate;

/// <summary>
/// Template product family transformation applier for trace graphic symbol under the dwg view template.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public partial class ConcurrentTraceGraphicSymbolDwgViewTemplateFamilyTransformationApplier: ConcurrentDwgViewTemplateFamilyTransformationApplier<ITraceGraphicSymbol>
{
}
