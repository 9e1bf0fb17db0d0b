/*
 * Subscribes to a description router pipeline and, for products whose construction index has
 * exactly one root construction, walks their named instances with transformations top-down. Each
 * instance's binding and mapping facades are folded into a context inherited from its owner.
 * Display facades for binding, mapping, level height and binding-outside-tree are then attached
 * from the resulting display values. The static constructor builds the property accessor
 * expressions that the attach methods write through and that the instance constructor uses to
 * resolve the height field id. A final per-instance step registers a custom value setter for that
 * height field.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Eldeza.Constructions.Descriptions;
using Eldeza.Constructions.RouterProviders;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.Reactors;

/// <summary>
/// Resolved per lifetime scope tagged with the project tag, so the cached ids and the providers
/// that receive setters are shared within that scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[SuppressMessage("ReSharper", "ConvertToPrimaryConstructor")]
internal sealed class ConcurrentConstructionAffiliationDisplayReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
	/// <summary>
	/// Builds each accessor as an explicit Expression.Property over one parameter per facade type,
	/// with names taken via nameof so property renames stay in sync. The instance constructor reads
	/// LevelHeightDisplayHeightAccessor, so these assignments must run first, which a static
	/// constructor guarantees.
	/// </summary>
	static ConcurrentConstructionAffiliationDisplayReactor()
	{
		// The binding facade's four lambdas all share this one parameter; each lambda wraps a
		// different property access over it.
		var bindingDisplayFacadeParameter = Expression.Parameter(typeof(IConstructionBindingDisplay), "facade");
		BindingDisplayNameAccessor = Expression.Lambda<Func<IConstructionBindingDisplay, string?>>(Expression.Property(bindingDisplayFacadeParameter, nameof(IConstructionBindingDisplay.Name)), bindingDisplayFacadeParameter);
		BindingDisplayPathAccessor = Expression.Lambda<Func<IConstructionBindingDisplay, string?>>(Expression.Property(bindingDisplayFacadeParameter, nameof(IConstructionBindingDisplay.Path)), bindingDisplayFacadeParameter);
		BindingDisplaySourceAccessor = Expression.Lambda<Func<IConstructionBindingDisplay, string?>>(Expression.Property(bindingDisplayFacadeParameter, nameof(IConstructionBindingDisplay.Source)), bindingDisplayFacadeParameter);
		BindingDisplayIdAccessor = Expression.Lambda<Func<IConstructionBindingDisplay, ProductInstanceId>>(Expression.Property(bindingDisplayFacadeParameter, nameof(IConstructionBindingDisplay.ConstructionId)), bindingDisplayFacadeParameter);

		// Same pattern for the mapping facade, which has no Source property, so only three
		// accessors are built.
		var mappingDisplayFacadeParameter = Expression.Parameter(typeof(IConstructionMappingDisplay), "facade");
		MappingDisplayNameAccessor = Expression.Lambda<Func<IConstructionMappingDisplay, string?>>(Expression.Property(mappingDisplayFacadeParameter, nameof(IConstructionMappingDisplay.Name)), mappingDisplayFacadeParameter);
		MappingDisplayPathAccessor = Expression.Lambda<Func<IConstructionMappingDisplay, string?>>(Expression.Property(mappingDisplayFacadeParameter, nameof(IConstructionMappingDisplay.Path)), mappingDisplayFacadeParameter);
		MappingDisplayIdAccessor = Expression.Lambda<Func<IConstructionMappingDisplay, ProductInstanceId>>(Expression.Property(mappingDisplayFacadeParameter, nameof(IConstructionMappingDisplay.ConstructionId)), mappingDisplayFacadeParameter);

		var levelHeightDisplayFacadeParameter = Expression.Parameter(typeof(IConstructionLevelHeightDisplay), "facade");
		LevelHeightDisplayHeightAccessor = Expression.Lambda<Func<IConstructionLevelHeightDisplay, Meter>>(Expression.Property(levelHeightDisplayFacadeParameter, nameof(IConstructionLevelHeightDisplay.HeightFromLevel)), levelHeightDisplayFacadeParameter);
	}

	/// <summary>
	/// Both facade services are only consulted here to resolve ids and are not stored.
	/// </summary>
	public ConcurrentConstructionAffiliationDisplayReactor(IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider, IConcurrentProductInstanceTransformationProvider transformationProvider, IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider, IConcurrentFamilyFacadeSchema familiesSchema)
	{
		_valueSetterProvider = valueSetterProvider.ThrowIfArgumentIsNull();
		_transformationProvider = transformationProvider.ThrowIfArgumentIsNull();
		familyFacadeFieldIdProvider.ThrowIfArgumentIsNull();
		familiesSchema.ThrowIfArgumentIsNull();

		// The field id is derived from the same accessor that AttachLevelHeightDisplay writes
		// through, so the registered setter and the attached value target the same field.
		_heightFromLevelFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IConstructionLevelHeightDisplay, Meter>(LevelHeightDisplayHeightAccessor);
		_levelHeightDisplayFamilyId = familiesSchema.GetPredefinedTransientFamilyId<IConstructionLevelHeightDisplay>();
	}

	/// <summary>
	/// The pipeline stages run in the written order: filter products, fold a context per instance,
	/// derive display values, attach facades, then register setters.
	/// </summary>
	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		router.ThrowIfArgumentIsNull();

		// Products whose construction index has zero or several root constructions are filtered
		// out, so none of their instances get display facades.
		router.From<IConstructionIndexRouterProvider, IProductDescriptionRouter<ProductWithConstructionIndex>>()
		      .SelectLightweight(static product => product.ConstructionIndex)
		      .WhereLightweight(static constructionIndex => constructionIndex.RootConstructionsCount == 1)
		      .ForInstances<INamedInstanceWithTransformationDescription>()
		      .WithFacadeEvenIfNotAttached<IConstructionBinding>()
		      .WithFacadeEvenIfNotAttached<IConstructionMapping>()
		      .Aggregate(InheritedConstructionContext.ForTopLevelInstances,
		                 static (data, ownerContext) =>
		                 {
			                 // The tuple nests in reverse order of the With calls: each facade is
			                 // paired with the previous data, so mapping, the last one added, is
			                 // outermost. Binding and mapping are supplied even when not attached.
			                 var (mapping, (binding, (constructionIndex, instance))) = data;
			                 // Top-level instances start from ForTopLevelInstances; every other
			                 // instance receives its owner's context, and the context returned
			                 // here carries the DisplayValues that the next stage selects.
			                 return ownerContext.ForInstance(constructionIndex, instance, binding, mapping);
		                 })
		      .SelectLightweight(static data => data.Item2.DisplayValues)
		      .Attach<IConstructionBindingDisplay>(AttachBindingDisplay)
		      .Attach<IConstructionMappingDisplay>(AttachMappingDisplay)
		      .Attach<IConstructionLevelHeightDisplay>(AttachLevelHeightDisplay)
		      .Attach<IConstructionBindingOutsideTree>(AttachBindingOutsideTree)
		      .Do(RegisterHeightFromLevelSetter);
	}

	/// <summary>
	/// Returns without attaching when there is no binding. Otherwise the facade is attached even if
	/// every value turns out empty, and each property is written only when it has a value.
	/// </summary>
	private static void AttachBindingDisplay(ConstructionDisplayValues displayValues, IAttachable<IConstructionBindingDisplay> attachable)
	{
		if (!displayValues.TryGetBinding(out var bindingDisplayValues))
			return;

		var facade = attachable.EnsureAttached();

		if (!String.IsNullOrEmpty(bindingDisplayValues.ConstructionName))
			facade.SetProperty(BindingDisplayNameAccessor, bindingDisplayValues.ConstructionName);

		// A missing path is turned into an empty string, so a single IsNullOrEmpty check covers
		// both a missing path and empty path text.
		var ownerPath = bindingDisplayValues.TryGetConstructionOwnerPath(out var path) ? path.Text : string.Empty;
		if (!String.IsNullOrEmpty(ownerPath))
			facade.SetProperty(BindingDisplayPathAccessor, ownerPath);

		if (!String.IsNullOrEmpty(bindingDisplayValues.BindingSource))
			facade.SetProperty(BindingDisplaySourceAccessor, bindingDisplayValues.BindingSource);

		// An empty construction id leaves the Id property unset rather than writing the empty
		// value.
		if (!bindingDisplayValues.ConstructionId.IsEmpty())
			facade.SetProperty(BindingDisplayIdAccessor, bindingDisplayValues.ConstructionId);
	}

	/// <summary>
	/// Mirrors AttachBindingDisplay with the same attach-then-fill-if-present rule, minus the
	/// Source property.
	/// </summary>
	private static void AttachMappingDisplay(ConstructionDisplayValues displayValues, IAttachable<IConstructionMappingDisplay> attachable)
	{
		if (!displayValues.TryGetMapping(out var mappingDisplayValues))
			return;

		var facade = attachable.EnsureAttached();

		if (!String.IsNullOrEmpty(mappingDisplayValues.ConstructionName))
			facade.SetProperty(MappingDisplayNameAccessor, mappingDisplayValues.ConstructionName);

		var ownerPath = mappingDisplayValues.TryGetConstructionOwnerPath(out var path) ? path.Text : string.Empty;
		if (!String.IsNullOrEmpty(ownerPath))
			facade.SetProperty(MappingDisplayPathAccessor, ownerPath);

		if (!mappingDisplayValues.ConstructionId.IsEmpty())
			facade.SetProperty(MappingDisplayIdAccessor, mappingDisplayValues.ConstructionId);
	}

	private static void AttachLevelHeightDisplay(ConstructionDisplayValues displayValues, IAttachable<IConstructionLevelHeightDisplay> attachable)
	{
		// The facade is attached only when there is a height to show.
		if (!displayValues.TryGetLevelHeight(out var height))
			return;

		var facade = attachable.EnsureAttached();
		// The height is written unconditionally once present, including zero meters, unlike the
		// string properties above.
		facade.SetProperty(LevelHeightDisplayHeightAccessor, height);
	}

	/// <summary>
	/// The facade carries no properties here; being attached is the whole signal, and this method
	/// never detaches it.
	/// </summary>
	private static void AttachBindingOutsideTree(ConstructionDisplayValues displayValues, IAttachable<IConstructionBindingOutsideTree> attachable)
	{
		if (displayValues.HasOwnBindingOutsideTree)
			attachable.EnsureAttached();
	}

	/// <summary>
	/// Skips any instance whose id has a non-empty context, and any instance lacking either a level
	/// height or a binding. All three conditions must hold to register.
	/// </summary>
	private void RegisterHeightFromLevelSetter(ProductInstanceId instanceId, ConstructionDisplayValues displayValues)
	{
		if (!instanceId.IsContextEmpty || !displayValues.TryGetLevelHeight(out _) || !displayValues.TryGetBinding(out var bindingDisplayValues))
			return;

		// The key pairs the transient level-height family, scoped to this instance's context id,
		// with the height field resolved in the constructor.
		var instanceFieldId = new InstanceFieldId(new FamilyId(_levelHeightDisplayFamilyId, instanceId.ToContextId()), _heightFromLevelFieldId);
		// The setter is given the transformation provider, this instance and the bound
		// construction's id.
		var heightFromLevelSetter = new HeightFromLevelPropertyInstanceValueSetter(_transformationProvider, instanceId, bindingDisplayValues.ConstructionId);
		_valueSetterProvider.SetCustomValueSetter(instanceFieldId, heightFromLevelSetter);
	}

	/// <summary>
	/// Kept only for RegisterHeightFromLevelSetter, the one non-static stage of the pipeline.
	/// </summary>
	private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _valueSetterProvider;
	private readonly IConcurrentProductInstanceTransformationProvider _transformationProvider;

	/// <summary>
	/// Both ids are resolved once in the constructor and reused for every registration.
	/// </summary>
	private readonly DataValueFieldId _heightFromLevelFieldId;
	private readonly RepositoryObjectId _levelHeightDisplayFamilyId;

	/// <summary>
	/// Assigned only in the static constructor and passed as expression trees rather than compiled
	/// delegates.
	/// </summary>
	private static readonly Expression<Func<IConstructionBindingDisplay, string?>> BindingDisplayNameAccessor;
	private static readonly Expression<Func<IConstructionBindingDisplay, string?>> BindingDisplayPathAccessor;
	private static readonly Expression<Func<IConstructionBindingDisplay, string?>> BindingDisplaySourceAccessor;
	private static readonly Expression<Func<IConstructionBindingDisplay, ProductInstanceId>> BindingDisplayIdAccessor;

	private static readonly Expression<Func<IConstructionMappingDisplay, string?>> MappingDisplayNameAccessor;
	private static readonly Expression<Func<IConstructionMappingDisplay, string?>> MappingDisplayPathAccessor;
	private static readonly Expression<Func<IConstructionMappingDisplay, ProductInstanceId>> MappingDisplayIdAccessor;

	/// <summary>
	/// Also used by the constructor to resolve _heightFromLevelFieldId.
	/// </summary>
	private static readonly Expression<Func<IConstructionLevelHeightDisplay, Meter>> LevelHeightDisplayHeightAccessor;
}
