/*
 * Gives each new level an elevation mark, measured relative to its product. One router chain
 * attaches the IAdditionalNewLevelParameters facade to new levels of every product and fills the
 * mark with a formula built from the level's global transformation matrix. A second chain covers
 * only products with constructions and registers a custom value setter on the same field, for
 * levels whose id has an empty context. Both chains rely on the field id and family id that the
 * constructor resolves once and shares.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Constructions.Descriptions;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.Services;
using Eldeza.Bim.Descriptions;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.Reactors
{
    /// <summary>
    /// Вычисляет относительную высоту этажа.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    sealed class ConcurrentNewLevelElevationMarkCalculator : IConcurrentRepositoryDescriptionRouterSubscriber
    {
        private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _valueSetterProvider;
        /// <summary>
        /// Identifies the LevelElevationMark field inside the parameters facade; on its own it
        /// points at no instance and is combined with a per-level family id.
        /// </summary>
        private readonly DataValueFieldId _levelElevationMarkFieldId;
        /// <summary>
        /// Id of the predefined transient parameters family, resolved from the schema; it becomes
        /// concrete only when paired with a level's context id.
        /// </summary>
        private readonly RepositoryObjectId _levelParametersFamilyId;

        public ConcurrentNewLevelElevationMarkCalculator(
            IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
            IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
            IConcurrentFamilyFacadeSchema familiesSchema)
        {
            // Every dependency is checked before any field is assigned, so a null argument fails
            // construction at once.
            Guard.ThrowIf.Argument.IsNull(valueSetterProvider);
            Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
            Guard.ThrowIf.Argument.IsNull(familiesSchema);

            _valueSetterProvider = valueSetterProvider;
            _levelElevationMarkFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IAdditionalNewLevelParameters, Meter>(f => f.LevelElevationMark);
            _levelParametersFamilyId = familiesSchema.GetPredefinedTransientFamilyId<IAdditionalNewLevelParameters>();
        }
        
        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);
            // Every new level in any product gets the formula attached, whether or not the product
            // has constructions.
            router.ForProducts<IAnyProductDescription>().ForInstances<INewLevelInstanceDescription>().Attach<IAdditionalNewLevelParameters>(
                (data, attachable) => SetLevelElevationMarkFormula(data.Item2, attachable)
            );
            // Only products with constructions, and only levels whose id has an empty context, get
            // a value setter.
            router.ForProducts<IProductWithConstructionDescription>().ForInstances<INewLevelInstanceDescription>()
                .WhereLightweight(data => data.Item2.Id.IsContextEmpty).Do(data => RegisterLevelElevationMarkSetter(data.Item2)
            );
        }
        
        
        /// <summary>
        /// The mark is stored as a formula over the level's GlobalTransformationMatrix; the formula
        /// text embeds that matrix's Transformation, so the value follows the level's placement.
        /// </summary>
        private static void SetLevelElevationMarkFormula(INewLevelInstanceDescription level, IAttachable<IAdditionalNewLevelParameters> attachable)
        {
            // EnsureAttached makes the parameters facade exist before the formula is written, so a
            // repeated call reuses it.
            attachable.EnsureAttached()
                .SetFormulaValue(
                    facade => facade.LevelElevationMark,
                    level.GlobalTransformationMatrix,
                    globalTransformationMatrix => $"LevelElevationMark({globalTransformationMatrix.Transformation})");
        }
        
        private void RegisterLevelElevationMarkSetter(INewLevelInstanceDescription level)
        {
            // The transient parameters family is keyed by the level's context id, so each level
            // gets its own elevation-mark field.
            var levelParametersFieldId = new InstanceFieldId(
                new FamilyId(_levelParametersFamilyId, level.Id.ToContextId()),
                _levelElevationMarkFieldId);
            // The setter is registered for this one level's field and keeps the full level id,
            // while the field itself is addressed through the context id.
            _valueSetterProvider.SetCustomValueSetter(
                levelParametersFieldId,
                new LevelElevationMarkPropertyInstanceValueSetter(level.Id));
        }
    }
}
