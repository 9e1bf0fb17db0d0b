/*
 * Computes tagged cross-section areas for instances of any product that carry exactly one
 * transformed ventilation equipment entry, and attaches them to the instance as
 * ITaggedCrossSectionAreas. Subscribe builds the router chain in order: filter, pair each instance
 * with the selected global instances with connection descriptions, compute through the injected
 * calculator, then hand the result to FillAreas.
 */
namespace Eldeza.Ventilation.Reactors;

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Bim.Descriptions;
using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using Descriptions;
using DescriptionRouters;
using DescriptionRouters.DescriptionRouters;
using HVAC.ValueObjects;
using ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using ModelsRepository.VentilationData;

/// <summary>
/// One setter is created per project lifetime scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCrossSectionAreasSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly AreaCalculators.IConcurrentCrossSectionAreasCalculator _areaCalculator;

    public ConcurrentCrossSectionAreasSetter(AreaCalculators.IConcurrentCrossSectionAreasCalculator areaCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(areaCalculator, nameof(areaCalculator));
        _areaCalculator = areaCalculator;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));
        // WhereLightweight drops instances with zero or several ventilation equipment entries
        // (e.g. a count of 2) before the selection and the calculation run.
        router.ForProducts<IAnyProductDescription>().ForInstances<IInstanceWithTransformedVentilationEquipment>()
            .WhereLightweight(static data => data.Item2.VentilationEquipment.Count == 1)
            .With(selector => selector.SelectInstances<IGlobalInstanceWithConnectionDescription>())
            .Select(data => _areaCalculator.CalculateAreas(data.Item2.Item2, data.Item1))
            .Attach<ITaggedCrossSectionAreas>(FillAreas);
    }
    
    private static void FillAreas(
        IReadOnlyList<TaggedCrossSectionArea> areas, IAttachable<ITaggedCrossSectionAreas> attachable)
    {
        // EnsureAttached runs before SetProperty so that the calculated list is written onto an
        // attached ITaggedCrossSectionAreas part.
        attachable.EnsureAttached()
            .SetProperty(TaggedCrossSectionAreasAccessor, areas);
    }

    /// <summary>
    /// The expression names the property that SetProperty writes; it is built once and shared by
    /// every call.
    /// </summary>
    private static readonly Expression<Func<ITaggedCrossSectionAreas, IReadOnlyList<TaggedCrossSectionArea>>>
        TaggedCrossSectionAreasAccessor = p =>
            p.TaggedCrossSectionAreas;
}
