/*
 * Attaches a height-from-level-mark value to product instances. Subscribe builds a router pipeline
 * that gathers level transformations keyed by level family id, then hands each matching instance
 * and that map to FillHeightFromLevelMark. That method writes a formula value from the product's
 * global transformation, adding the level's transformation when the instance's level is in the
 * map. For instances whose level context has a short root path, it also registers a custom value
 * setter for the height field. The constructor resolves the field id and the transient family id
 * once, and the static expressions are shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Bim.Descriptions;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Extensions;
using Eldeza.Functional;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentHeightFromLevelMarkCalculator : IConcurrentRepositoryDescriptionRouterSubscriber
{
	private readonly IConcurrentProductInstanceTransformationProvider _transformationProvider;
	private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _valueSetterProvider;

	private readonly RepositoryObjectId _attachableInstanceId;

	private readonly DataValueFieldId _heightFromLevelMarkFieldId;

	/// <summary>
	/// Selects the height member; it is used both to resolve the field id in the constructor and as
	/// the target of every formula write.
	/// </summary>
	private static readonly Expression<Func<IHeightFromLevelMark, Meter>> HeightFromLevelMarkAccessor;

	/// <summary>
	/// Builds formula text from the product and level transformations, such as
	/// "HeightFromLevelMark(p, l)".
	/// </summary>
	private static readonly Expression<Func<IGlobalTransformationMatrix, IGlobalTransformationMatrix, string>> HeightFromLevelMarkByProductAndLevelFormula;

	/// <summary>
	/// Builds formula text from the product transformation alone, for instances with no usable
	/// level.
	/// </summary>
	private static readonly Expression<Func<IGlobalTransformationMatrix, string>> HeightFromLevelMarkByProductFormula;

	public ConcurrentHeightFromLevelMarkCalculator(
		IConcurrentProductInstanceTransformationProvider transformationProvider,
		IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
		IConcurrentFamilyFacadeSchema familiesSchema,
		IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider)
	{
		Guard.ThrowIf.Argument.IsNull(transformationProvider, nameof(transformationProvider));
		Guard.ThrowIf.Argument.IsNull(familiesSchema, nameof(familiesSchema));
		Guard.ThrowIf.Argument.IsNull(valueSetterProvider, nameof(valueSetterProvider));
		Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));

		_transformationProvider = transformationProvider;
		_valueSetterProvider = valueSetterProvider;
		// The field id is derived from the accessor expression, so both refer to the same member.
		_heightFromLevelMarkFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade(HeightFromLevelMarkAccessor);
		_attachableInstanceId = familiesSchema.GetPredefinedTransientFamilyId<IHeightFromLevelMark>();
	}
	static ConcurrentHeightFromLevelMarkCalculator()
	{
		HeightFromLevelMarkAccessor = f => f.HeightFromLevelMark;

		HeightFromLevelMarkByProductAndLevelFormula = (productModel, levelModel) =>
			string.Format("HeightFromLevelMark({0}, {1})", productModel.Transformation, levelModel.Transformation);

		HeightFromLevelMarkByProductFormula = productModel =>
			string.Format("HeightFromLevelMark({0})", productModel.Transformation);
	}
	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		// Level transformations are collected first and then paired with each instance. An empty
		// level list maps to the shared empty dictionary, and ToDictionary throws if two levels
		// share a family id.
		router.ForProducts<IAnyProductDescription>()
			.With(selector => selector.SelectInstances<ILevelWithTransformationProductInstanceDescription>())
			.Select<IReadOnlyDictionary<FamilyId, Presence<IGlobalTransformationMatrix>>>(data => data.Item1.IsEmpty()
				? ImmutableDictionary<FamilyId, Presence<IGlobalTransformationMatrix>>.Empty
				: data.Item1.ToDictionary(
					d => d.Level.FamilyId,
					d => d.TransformationPresence))
			.ForInstances<IInstanceDescriptionForHeightFromLevelMarkAttaching>()
			.Attach<IHeightFromLevelMark>((data, attachable) => FillHeightFromLevelMark(data.Item2, data.Item1, attachable));
	}
	private void FillHeightFromLevelMark(
		IInstanceDescriptionForHeightFromLevelMarkAttaching element,
		IReadOnlyDictionary<FamilyId, Presence<IGlobalTransformationMatrix>> levelsTransformations,
		IAttachable<IHeightFromLevelMark> attachable)
	{
		// The facade must be attached before any value can be written to it.
		var data = attachable.EnsureAttached();
		// An empty level id, or a level missing from the collected map, falls back to the
		// product-only formula below.
		if (!element.CurrentLevel.LevelId.Equals(InstanceId.Empty) && levelsTransformations.TryGetValue(new FamilyId(element.CurrentLevel.LevelId), out var levelPresence))
			data.SetFormulaValue(
				HeightFromLevelMarkAccessor,
				element.GlobalTransformationPresence,
				levelPresence,
				HeightFromLevelMarkByProductAndLevelFormula);
		else
			data.SetFormulaValue(
				HeightFromLevelMarkAccessor,
				element.GlobalTransformationPresence,
				HeightFromLevelMarkByProductFormula);

		// When the level's context root path has more than one element, only the formula is set
		// and no custom setter is registered.
		if (element.CurrentLevel.FamilyId.ContextId.RootPathId.Length > 1)
			return;

		HeightFromLevelMarkPropertyInstanceValueSetter valueSetter = new (_transformationProvider, element.CurrentLevel.FamilyId, element.LocalTransformationPresence.Id);
		// The key pairs the transient height family, placed in the local transformation's context,
		// with the height field id.
		InstanceFieldId keyFamilyFieldId = new (new FamilyId(_attachableInstanceId, element.LocalTransformationPresence.Id.ContextId), _heightFromLevelMarkFieldId);
		// Registers the setter under that key so the provider can use it for this field.
		_valueSetterProvider.SetCustomValueSetter(keyFamilyFieldId, valueSetter);
	}
}
