/*
 * Builds the graphic symbols and leaders that a DWG view template contributes to a target view.
 * Create turns the template's leader references into leaders through the translator and groups
 * them with the template's graphic symbols and leaders by layout. It then derives the
 * target-to-template scale ratio and walks every target product instance paired with a matched
 * layout. For each usable instance it passes that layout's symbols and leaders to
 * AddFamiliesByDwgViewTemplate, which collects results into two builders that are frozen into the
 * returned result. The transformation appliers are indexed once, in the constructor, by the facade
 * type each one handles.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.FamiliesByTemplate;

/// <inheritdoc cref="IConcurrentFamilyByViewTemplateCreator" />
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed partial class ConcurrentFamilyByViewTemplateCreator: IConcurrentFamilyByViewTemplateCreator
{
	/// <summary>
	/// Converts template leader references into leaders and copies family property values when the
	/// schemas of the products match.
	/// </summary>
	private readonly IFamilyByTemplateTranslator _familyByTemplateTranslator;
	/// <summary>
	/// Appliers keyed by the predefined family facade type each one reports through
	/// FamilyFacadeType.
	/// </summary>
	private readonly ConstantDictionary<Type, IConcurrentDwgViewTemplateFamilyTransformationApplier> _dwgViewTemplateFamilyTransformationAppliers;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentFamilyByViewTemplateCreator"/> with the specified services.
	/// </summary>
	/// <param name="familyByTemplateTranslator">Service for copying predefined family property values between products if property schemas match.</param>
	/// <param name="dwgViewTemplateFamilyTransformationAppliers">Providers of appliers of the template product family transformations to the target product family under the dwg view template.</param>
	public ConcurrentFamilyByViewTemplateCreator(IFamilyByTemplateTranslator familyByTemplateTranslator, IReadOnlyList<IConcurrentDwgViewTemplateFamilyTransformationApplier> dwgViewTemplateFamilyTransformationAppliers)
	{
		Guard.ThrowIf.Argument.IsNull(familyByTemplateTranslator, nameof(familyByTemplateTranslator));
		Guard.ThrowIf.Argument.IsNull(dwgViewTemplateFamilyTransformationAppliers, nameof(dwgViewTemplateFamilyTransformationAppliers));

		this._familyByTemplateTranslator = familyByTemplateTranslator;
		// The key for each applier is its own FamilyFacadeType, so an applier is looked up by the
		// facade type of the family being transformed.
		this._dwgViewTemplateFamilyTransformationAppliers = dwgViewTemplateFamilyTransformationAppliers.ToConstantDictionary(provider => provider.FamilyFacadeType);
	}

	/// <inheritdoc />
	public FamilyByViewTemplateCreationResult Create(IRepositoryAccess access, FamilyByTemplateCreationContext context)
	{
		Guard.ThrowIf.Argument.IsNull(context, nameof(context));
		Guard.ThrowIf.Argument.IsNull(access, nameof(access));

		// Only references the translator judges translatable produce leaders; each one is wrapped
		// as a read-only view family so it can be grouped by layout with the template's own
		// leaders.
		IEnumerable<ReadOnlyViewPredefinedFamily<ILeaderBase>> convertedLeaders =
			this._familyByTemplateTranslator.GetLeadersByLeadersTemplateIfTranslatable(
				access.ReadAccess,
				context.DwgTemplateViewId,
				context.StateOfDwgTemplateViewWithLeadersByTemplate.TemplateLeaderReferences,
				context.StateOfDwgTemplateViewWithLeadersByTemplate.DoesProductInstanceExistPredicate
			).Select(leader => new ReadOnlyViewPredefinedFamily<ILeaderBase>(leader));

		// Groups the template's graphic symbols, its leaders and the converted leaders by the
		// layout they are linked to, so each target instance gets only its matched layout's
		// families.
		var viewFamilies = new ViewFamiliesLinkedToLayouts(context.GraphicSymbolsOfDwgTemplate,
			context.LeadersOfDwgTemplate, convertedLeaders);

		// Scale of the target view relative to the template view, computed in double so integer
		// scales don't truncate; for example a view at 100 and a template at 50 give 2.0. If
		// TryCreate rejects the ratio as a positive scalar, 1.0 is used, meaning no rescaling.
		PositiveScalar scale = 
			ValueObjectsAccess.PositiveScalar.TryCreate((double)context.ViewWithCurrentDwgTemplateState.DocumentScale / context.DwgTemplateViewDocumentScale, out var createdScale)
				? createdScale
				: ValueObjectsAccess.PositiveScalar.CreateOrThrow(1.0);

		// Both builders are shared across all target instances and collect everything created or
		// updated in this call.
		ConstantList<IGraphicSymbol>.Builder graphicSymbols = ConstantList.CreateBuilder<IGraphicSymbol>();
		ConstantList<ILeaderBase>.Builder leaders = ConstantList.CreateBuilder<ILeaderBase>();

		// Instances from another model, or instances that can't be read, are skipped without
		// adding anything.
		foreach (var productInstanceWithAttachedLayoutIds in context.TargetInstancesWithMatchedLayoutIds)
		{
			(ProductInstanceId productInstanceId, ProductInstanceId matchedLayoutId) = productInstanceWithAttachedLayoutIds;
			// It comes from the product left to the target product, so at least the top objects must belong to the same model
			if (productInstanceId.TopObjectId.ModelId == context.TargetViewId.ModelId
			    && access.ReadAccess.TryGetProductInstance(productInstanceId, out var targetProductInstance))
			{
				// create or update graphic symbol if exists
				this.AddFamiliesByDwgViewTemplate(access, viewFamilies.GetGraphicSymbolsLinkedToLayout(matchedLayoutId), context.TargetViewId, targetProductInstance,
					context.ViewWithCurrentDwgTemplateState.ExcludesFromApplyingGraphicSymbolByViewTemplates,
					(IGraphicSymbol graphicSymbol) => graphicSymbol.HiddenObjectId,
					context.ViewWithCurrentDwgTemplateState.ViewCameraTransformation, scale, graphicSymbols);

				// create or update leader if exists
				this.AddFamiliesByDwgViewTemplate(access, viewFamilies.GetLeadersLinkedToLayout(matchedLayoutId), context.TargetViewId, targetProductInstance,
					context.ViewWithCurrentDwgTemplateState.ExcludesFromApplyingLeadersByViewTemplates,
					(leader) => leader.IdOfBoundProductInstance,
					context.ViewWithCurrentDwgTemplateState.ViewCameraTransformation, scale, leaders);
			}
		}

		// Moving the builders to constant lists freezes the results gathered for all instances.
		return new FamilyByViewTemplateCreationResult(graphicSymbols.MoveToConstant(), leaders.MoveToConstant());
	}
}
