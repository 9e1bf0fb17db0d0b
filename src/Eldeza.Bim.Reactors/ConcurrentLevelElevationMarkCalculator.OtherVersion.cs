/*
 * Attaches an IAdditionalLevelParameters family to each level instance the router delivers and
 * fills its LevelElevationMark as a formula over the instance's global transformation matrix. The
 * constructor resolves the elevation field id and the transient family id once, and every routed
 * event reuses them. For level instances whose own context id is empty, a custom value setter
 * keyed by the graphic model presence is also registered for the elevation field. The formula is
 * set before that check, so every routed level gets it, while only the empty-context ones get the
 * extra setter.
 */
#nullable enable
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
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
using System.Linq.Expressions;
using Presence = Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence;


namespace Eldeza.Bim.Reactors
{
	/// <summary>
	/// Runtime singleton подписчик на события с уровнями, вычисляющий отметку уровня.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentLevelElevationMarkCalculator : IConcurrentRepositoryDescriptionRouterSubscriber
	{
		/// <summary>
		/// Идентификатор поля <see cref="IAdditionalLevelParameters.LevelElevationMark"/>.
		/// </summary>
		private readonly FamilyFacadeFieldId<IAdditionalLevelParameters, Meter> _levelElevationMarkFieldId;

		/// <summary>
		/// Receives the custom elevation setters registered for level instances whose context id is
		/// empty.
		/// </summary>
		private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _valueSetterProvider;

		/// <summary>
		/// Predefined transient family id for IAdditionalLevelParameters;
		/// FillAdditionalLevelParameters rebinds it to a presence's context id to address the
		/// family attached to one particular level.
		/// </summary>
		private readonly FamilyId _attachableInstanceId;


		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="valueSetterProvider">Провайдер установщиков значений.</param>
		/// <param name="familyFacadeFieldIdProvider">Провайдер фасадов семейств предопределенных обобщенных типов.</param>
		/// <param name="familiesSchema">Схема фасадов семейств.</param>
		public ConcurrentLevelElevationMarkCalculator(
			IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
			IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
			IConcurrentFamilyFacadeSchema familiesSchema)
		{
			ThrowIf.Argument.IsNull(familiesSchema);
			ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
			ThrowIf.Argument.IsNull(valueSetterProvider);

			// The field id is taken from the expression selecting LevelElevationMark. It becomes
			// the field half of every InstanceFieldId built in FillAdditionalLevelParameters.
			_levelElevationMarkFieldId = familyFacadeFieldIdProvider
				.FromPredefinedFacade<IAdditionalLevelParameters, Meter>(f => f.LevelElevationMark);

			_valueSetterProvider = valueSetterProvider;
			_attachableInstanceId = familiesSchema.GetPredefinedTransientFamilyId<IAdditionalLevelParameters>();
		}


		/// <inheritdoc cref="IRepositoryDescriptionRouter.Subscribe"/>
		public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
		{
			ThrowIf.Argument.IsNull(router);

			// In the callback, data.Item2 is the level instance description. The product half of
			// the pair is not used.
			router.ForProducts<IAnyProductDescription>()
				.ForInstances<ILevelInstanceDescription>()
				.Attach<IAdditionalLevelParameters>(
					(data, attachable) => FillAdditionalLevelParameters(data.Item2, attachable));
		}

		/// <summary>
		/// Установить параметры <see cref="IAdditionalLevelParameters"/> у <paramref name="instance"/>
		/// из <paramref name="attachable"/>.
		/// </summary>
		/// <param name="instance">Экземпляр.</param>
		/// <param name="attachable">Присоединяемое к <paramref name="instance"/>.</param>
		private void FillAdditionalLevelParameters(
			ILevelInstanceDescription instance,
			IAttachable<IAdditionalLevelParameters> attachable)
		{
			// EnsureAttached gives the setter for the attached parameters, and the formula value
			// below goes through it.
			var additionalLevelParametersSetter = attachable.EnsureAttached();
			// The value depends on the instance's GlobalTransformationMatrix, and its formula text
			// wraps the matrix's Transformation, giving "LevelElevationMark(<transformation>)".
			additionalLevelParametersSetter.SetFormulaValue(
				f => f.LevelElevationMark,
				instance.GlobalTransformationMatrix,
				globalTransformationMatrix =>
					$"LevelElevationMark({globalTransformationMatrix.Transformation})");

			// A level with a non-empty context id keeps only the formula value and gets no custom
			// setter.
			if (!instance.Id.ContextId.IsEmpty())
				return;

			// The setter is built from the graphic model presence id rather than from the level
			// instance id.
			var levelElevationMarkPropertyInstanceValueSetter =
				new LevelElevationMarkPropertyInstanceValueSetter(instance.GraphicModelPresence.Id);
			// The key combines the transient family id, rebound to the presence's context id, with
			// the elevation field id.
			_valueSetterProvider.SetCustomValueSetter(
				new InstanceFieldId(
					new FamilyId(_attachableInstanceId, instance.GraphicModelPresence.Id.ContextId),
					_levelElevationMarkFieldId),
				levelElevationMarkPropertyInstanceValueSetter);
		}
	}
}
