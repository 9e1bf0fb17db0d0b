/*
 * Attaches a height-from-level-mark value to product instances through a concurrent description
 * router. Level instances with a transformation are first gathered into a map from level family id
 * to transformation presence, and each matching instance then gets a formula that uses the product
 * transformation and, when its level is found in the map, the level transformation as well. When
 * the level's context root path has at most one element, a custom value setter is also registered
 * for the instance's field.
 */
using System.Collections.Immutable;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Extensions;
using static Eldeza.DescriptionRouters.DescriptionRouters;
using static Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentHeightFromLevelMarkCalculator : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentProductInstanceTransformationProvider _transformationProvider;
    private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _valueSetterProvider;
    /// <summary>
    /// Resolved once in the constructor and reused for every instance that is filled.
    /// </summary>
    private readonly InstancePropertyPredefinedFamilyFieldId<IHeightFromLevelMark, Meter> _heightFromLevelMarkFieldId;
    private readonly PredefinedFamilyId _attachableInstanceId;


    public ConcurrentHeightFromLevelMarkCalculator(IConcurrentProductInstanceTransformationProvider transformationProvider,
        IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentFamilyFacadeSchema familiesSchema,
        IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider)
    {
        // All four dependencies are checked before any of them is used.
        Guard.ThrowIf.Argument.IsNull(transformationProvider);
        Guard.ThrowIf.Argument.IsNull(familiesSchema);
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider);
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);

        _transformationProvider = transformationProvider;
        _valueSetterProvider = valueSetterProvider;
        _heightFromLevelMarkFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IHeightFromLevelMark, Meter>(facade => facade.HeightFromLevelMark);
        _attachableInstanceId = familiesSchema.GetPredefinedTransientFamilyId<IHeightFromLevelMark>();
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // Levels are read first, so every instance callback sees the complete level map;
        // ToDictionary throws if two levels share a FamilyId.
        router.ForProducts<IAnyProductDescription>()
            .With<ILevelWithTransformationProductInstanceDescription>(selector => selector.SelectInstances<ILevelWithTransformationProductInstanceDescription>())
            .Select<IReadOnlyDictionary<FamilyId, Presence<IGlobalTransformationMatrix>>>(data => data.Item1.IsEmpty()
                ? ImmutableDictionary<FamilyId, Presence<IGlobalTransformationMatrix>>.Empty
                : data.Item1.ToDictionary(d => d.Level.FamilyId, d => d.TransformationPresence))
            .ForInstances<IInstanceDescriptionForHeightFromLevelMarkAttaching>()
            .Attach<IHeightFromLevelMark>((data, attachable) => { FillHeightFromLevelMark(data.Item2, data.Item1, attachable); });
    }


    private void FillHeightFromLevelMark(IInstanceDescriptionForHeightFromLevelMarkAttaching element,
        IReadOnlyDictionary<FamilyId, Presence<IGlobalTransformationMatrix>> levelsTransformations,
        IAttachable<IHeightFromLevelMark> attachable)
    {
        // The facade is attached before any value is set, whichever formula branch follows.
        ITransientFamilyFacadePropertiesSetter<IHeightFromLevelMark> setter = attachable.EnsureAttached();

        // An empty level id skips the lookup. The id is wrapped in a FamilyId because the map keys
        // come from Level.FamilyId; an unknown level also falls to the else branch.
        if (!element.CurrentLevel.LevelId.Equals(InstanceId.Empty) && levelsTransformations.TryGetValue(new FamilyId(element.CurrentLevel.LevelId), out Presence<IGlobalTransformationMatrix> levelTransformation))
        {
            // Both presences feed a two-argument formula.
            setter.SetFormulaValue(
                getter: f => f.HeightFromLevelMark,
                productTransformationPresence: element.GlobalTransformationPresence,
                levelTransformationPresence: levelTransformation,
                unmaterializedFormula: (productModel, levelModel) => $"HeightFromLevelMark({productModel.Transformation}, {levelModel.Transformation})");
        }
        else
        {
            // The product transformation is the only input when no level transformation is
            // available.
            setter.SetFormulaValue(
                getter: f => f.HeightFromLevelMark,
                productTransformationPresence: element.GlobalTransformationPresence,
                unmaterializedFormula: (productModel) => $"HeightFromLevelMark({productModel.Transformation})");
        }

        // The formula has already been set, so a root path of length 2 or more stops here, while
        // length 1 goes on to register the custom setter.
        if (element.CurrentLevel.FamilyId.ContextId.RootPathId.Length > 1)
        {
            return;
        }

        HeightFromLevelMarkPropertyInstanceValueSetter valueSetter = new(_transformationProvider, element.CurrentLevel.FamilyId, element.LocalTransformationPresence.Id);
        // The field id joins the transient family id with the instance's context id, so the setter
        // targets this instance's attached field.
        InstanceFieldId fieldId = new(new FamilyId(_attachableInstanceId, element.LocalTransformationPresence.Id.ContextId), _heightFromLevelMarkFieldId);
        _valueSetterProvider.SetCustomValueSetter(fieldId, valueSetter);
    }
}
