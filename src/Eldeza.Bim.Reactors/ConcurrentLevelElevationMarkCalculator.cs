/*
 * Attaches the additional level parameters to each level instance the router delivers, and gives
 * their elevation mark a formula value built from the level's global transformation matrix. Some
 * levels also get a custom value setter for that field: those whose own id has an empty context.
 * The setter's key combines the transient family id with the context id of the level's
 * graphic-model presence. The constructor resolves the field id and the family id once, Subscribe
 * wires the router, and FillAdditionalLevelParameters runs for each level instance.
 */
using System;
using System.Linq.Expressions;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLevelElevationMarkCalculator : IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// Selects the elevation mark property; the same expression resolves the field id in the
    /// constructor and names the target of SetFormulaValue, so both refer to one field.
    /// </summary>
    private static readonly Expression<Func<IAdditionalLevelParameters, Meter>> LevelElevationMarkAccessor = f => f.LevelElevationMark;
    /// <summary>
    /// Builds the formula text from the matrix's Transformation; for example, a transformation that
    /// formats as "T" yields "LevelElevationMark(T)".
    /// </summary>
    private static readonly Expression<Func<IGlobalTransformationMatrix, string>> LevelElevationMarkFormula =
        globalTransformationMatrix => string.Format("LevelElevationMark({0})", globalTransformationMatrix.Transformation);
    private readonly DataValueFieldId _levelElevationMarkFieldId;
    private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _valueSetterProvider;
    private readonly RepositoryObjectId _attachableInstanceId;

    public ConcurrentLevelElevationMarkCalculator(IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider, IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider, IConcurrentFamilyFacadeSchema familiesSchema)
    {
        Guard.ThrowIf.Argument.IsNull(familiesSchema, nameof(familiesSchema));
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider, nameof(valueSetterProvider));
        _levelElevationMarkFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade(LevelElevationMarkAccessor);
        _valueSetterProvider = valueSetterProvider;
        // Family id of the transient IAdditionalLevelParameters family, combined per level with
        // the presence's context id to form the setter's key.
        _attachableInstanceId = familiesSchema.GetPredefinedTransientFamilyId<IAdditionalLevelParameters>();
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        router.ForProducts<IAnyProductDescription>()
            .ForInstances<ILevelInstanceDescription>()
            .Attach<IAdditionalLevelParameters>(
                (data, attachable) => { FillAdditionalLevelParameters(data.Item2, attachable); }
            );

    }

    private void FillAdditionalLevelParameters(ILevelInstanceDescription instance, IAttachable<IAdditionalLevelParameters> attachable)
    {
                            attachable.EnsureAttached()
                                .SetFormulaValue(LevelElevationMarkAccessor, instance.GlobalTransformationMatrix, LevelElevationMarkFormula);

                            // Levels whose Id carries a non-empty context keep only the formula
                            // value and get no custom setter.
                            if (!instance.Id.ContextId.IsEmpty())
                            {
                                return;
                            }

                            var valueSetter = new LevelElevationMarkPropertyInstanceValueSetter(instance.GraphicModelPresence.Id);
                            // The key pairs the transient family with the presence's context id,
                            // so the elevation mark field gets one setter per presence context.
                            _valueSetterProvider.SetCustomValueSetter(new InstanceFieldId(new FamilyId(_attachableInstanceId, instance.GraphicModelPresence.Id.ContextId), _levelElevationMarkFieldId), valueSetter);
    }
}
