/*
 * Registers a router pipeline that ensures ISpecificationProject is attached to specification
 * catalog instances. It does this only for products that have at least one view whose type is
 * IReadOnlySpecificationView or IReadOnlyTableView. Products with no such view never reach the
 * instance step.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ViewDocuments;
using Prisarix.Common.Guard;
using None = Eldeza.Functional.None;

namespace Eldeza.Bim.Reactors;

/// <summary>
/// One reactor instance exists per matching project lifetime scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSpecificationAttachedToInstanceReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        // A null router throws before any pipeline is built.
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        // With pairs each product with its filtered views as Item1, so the Count check drops
        // products with no matching view. SelectLightweight then passes only the product (Item2)
        // on to the instance step, and the attach callback ignores its data argument.
        router
            .ForProducts<IAnyProductDescription>()
            .With(selector => selector.SelectViews<IAnyViewDescription>().WhereLightweight(view => view.ViewType == typeof(IReadOnlySpecificationView) || view.ViewType == typeof(IReadOnlyTableView)))
            .WhereLightweight(tuple => tuple.Item1.Count > 0)
            .SelectLightweight(tuple => tuple.Item2)
            .ForInstances<ISpecificationCatalogInstanceDescription>()
            .Attach<ISpecificationProject>((_, attachable) => attachable.EnsureAttached());
    }
}
