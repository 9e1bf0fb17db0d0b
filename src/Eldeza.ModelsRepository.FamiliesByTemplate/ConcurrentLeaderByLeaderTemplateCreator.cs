/*
 * Recreates view leaders from leader templates. RecreateChangedLeaders walks the view's template
 * leader references and drops any whose template product fails the given validator or whose
 * product instance doesn't exist. It keeps as unchanged those reported unchanged whose leader ID
 * is already in the old set, and rebuilds the rest through TryCreateLeaderByTemplate. That method
 * looks up the instance, target family, template leader and template product, checks that the
 * families match, then copies properties. CreateWithBasicTemplateProductValidation runs the same
 * path for a whole view with an empty old set and a caching product validator.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.FamiliesByTemplate;

/// <inheritdoc cref="IConcurrentLeaderByLeaderTemplateCreator" />
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentLeaderByLeaderTemplateCreator: IConcurrentLeaderByLeaderTemplateCreator
{
	/// <summary>
	/// Checks that the required families match and copies property values from the template leader
	/// to the target family.
	/// </summary>
	private readonly IFamilyByTemplateTranslator _familyByTemplateTranslator;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentLeaderByLeaderTemplateCreator"/> with the specified services.
	/// </summary>
	/// <param name="familyByTemplateTranslator">Service for copying predefined family property values between products if property schemas match.</param>
	public ConcurrentLeaderByLeaderTemplateCreator(IFamilyByTemplateTranslator familyByTemplateTranslator)
	{
		Guard.ThrowIf.Argument.IsNull(familyByTemplateTranslator, nameof(familyByTemplateTranslator));
		this._familyByTemplateTranslator = familyByTemplateTranslator;
	}

	///<inheritdoc />
	public ConstantList<ILeaderBase> CreateWithBasicTemplateProductValidation(IRepositoryAccess access, ViewId viewId, StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate)
	{
		Guard.ThrowIf.Argument.IsNull(stateOfViewWithLeadersByTemplate, nameof(stateOfViewWithLeadersByTemplate));
		Guard.ThrowIf.Argument.IsNull(access, nameof(access));

		// With an empty old ID set no reference can count as unchanged, so every valid reference
		// goes to the creation branch and the invariant below must hold.
		var validationResult = this.RecreateChangedLeaders(access, viewId,
			stateOfViewWithLeadersByTemplate, ConstantSet<FamilyId>.Empty, _ => true,
			GetBasicTemplateProductValidator(access));
		// Any leader reported as unchanged here would mean the recreation logic kept an old leader
		// instead of rebuilding it.
		Guard.ThrowIf.Invariant.Failed(validationResult.NotChangedLeaders.IsEmpty,
			"Leader by template recreation for the whole view did not recreate some leaders");
		return validationResult.CreatedLeaders;
	}

	///<inheritdoc />
	public LeadersByTemplateRecreationStatus RecreateChangedLeaders(IRepositoryAccess access, ViewId viewId,
		StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate, ConstantSet<FamilyId> oldLeaderByTemplateFamilyIds,
		Predicate<ITemplateLeaderReference> isChangedLeaderByTemplate,
		Predicate<ModelId>                  isValidLeaderTemplateProductId)
	{
		Guard.ThrowIf.Argument.IsNull(isValidLeaderTemplateProductId, nameof(isValidLeaderTemplateProductId));
		Guard.ThrowIf.Argument.IsNull(access, nameof(access));
		Guard.ThrowIf.Argument.IsNull(isChangedLeaderByTemplate, nameof(isChangedLeaderByTemplate));
		Guard.ThrowIf.Argument.IsNull(stateOfViewWithLeadersByTemplate, nameof(stateOfViewWithLeadersByTemplate));
		// The old ID set is a struct and must be initialized; a default instance is rejected
		// rather than treated as empty.
		Guard.ThrowIf.Argument.IsStructNotInitialized(oldLeaderByTemplateFamilyIds.IsValid, 
			nameof(oldLeaderByTemplateFamilyIds));

		(var leaderReferences, var doesProductInstanceExistPredicate) =
			stateOfViewWithLeadersByTemplate;
		var createdLeaders = ConstantList.CreateBuilder<ILeaderBase>();
		var notChangedLeaders = ConstantSet.CreateBuilder<FamilyId>();

		// References that fail validation are skipped entirely and appear in neither result list.
		foreach (var templateLeaderReference in leaderReferences.ToReadOnly())
			if (IsValidTemplateLeaderReference(templateLeaderReference, doesProductInstanceExistPredicate, 
				isValidLeaderTemplateProductId))
			{
				// The same derivation from reference and view ID is used in
				// TryCreateLeaderByTemplate, so the IDs compared here match the families it
				// updates.
				var templatedLeaderId = templateLeaderReference.CreateTemplatedLeaderId(viewId);

				// Both conditions are required. For example, a reference reported unchanged whose
				// leader ID is missing from the old set is still recreated.
				if (!isChangedLeaderByTemplate(templateLeaderReference)
				    && oldLeaderByTemplateFamilyIds.Contains(templatedLeaderId))
				{
					notChangedLeaders.Add(templatedLeaderId);
				}
				else
					if (this.TryCreateLeaderByTemplate(access, viewId, templateLeaderReference, out var leaderByTemplate))
					{
						// A reference whose creation fails is silently dropped: it is neither
						// created nor listed as unchanged.
						createdLeaders.Add(leaderByTemplate.Facade());
					}
			}

		return new LeadersByTemplateRecreationStatus(createdLeaders.MoveToConstant(), notChangedLeaders.MoveToConstant());
	}

	private static bool IsValidTemplateLeaderReference(ITemplateLeaderReference templateLeaderReference,
		                                               Predicate<ProductInstanceId>      doesProductInstanceExistPredicate,
		                                               Predicate<ModelId>                isValidLeaderTemplateProductId)
	{
		// The template product is identified by the model of the template leader's data object.
		var leaderTemplateProductId  = templateLeaderReference.TemplateLeaderId.DataObjectId.ModelId;
		var leaderTemplateInstanceId = templateLeaderReference.ProductInstanceId;

		// Short-circuit evaluation means the instance-existence predicate runs only after the
		// product has passed validation.
		return isValidLeaderTemplateProductId(leaderTemplateProductId)
		    && doesProductInstanceExistPredicate(leaderTemplateInstanceId);
	}

	private bool TryCreateLeaderByTemplate(IRepositoryAccess access, ViewId viewId,
		ITemplateLeaderReference templateLeaderReference, out ReadOnlyViewPredefinedFamily<ILeaderBase> leaderByTemplate)
	{
		// On a false return the out value is a null default and must not be used.
		leaderByTemplate = default!;
		var  productInstanceId       = templateLeaderReference.ProductInstanceId;
		if (!access.TryGetProductInstance(productInstanceId, out var productInstance))
		{
			return false;
		}

		var targetFamilyId = templateLeaderReference.CreateTemplatedLeaderId(viewId);
		// The target leader family must already exist; this method fills it with translated values
		// rather than creating it.
		if (!access.TryGetPredefinedFamily(targetFamilyId, out var targetFamily))
		{
			return false;
		}

		var templateLeaderId  = templateLeaderReference.TemplateLeaderId;
		if (!access.TryGetPredefinedFamily(templateLeaderId, out var templateLeader))
		{
			return false;
		}

		var leaderTemplateModelId = templateLeaderId.DataObjectId.ModelId;
		// The product owning the template leader supplies the schema that is compared with the
		// target instance.
		if (!access.TryGetProduct(leaderTemplateModelId, out var template))
		{
			return false;
		}

		// If the PRODUCT schema of the given source product instance DOESN'T MATCH the PRODUCT schema of the given target product instance,
		// the leader is not created.
		if (!this._familyByTemplateTranslator.DoesMatchRequiredFamilies(access.ReadAccess, template.AsReadOnly(), productInstance.AsReadOnly()))
		{
			return false;
		}

		// PropertyValue translation from existing to non-existing one
		this._familyByTemplateTranslator.TranslateProperties(
			access.ReadAccess,
			Optional<ProductInstanceId>.None,
			productInstanceId,
			templateLeader.AsReadOnly(),
			targetFamily
		);

		// Wraps the translated target family as a read-only view family for the caller.
		leaderByTemplate = new(targetFamily.AsReadOnly());
		return true;
	}

	/// <summary>
	/// Creates a validator of leader template products.
	/// </summary>
	/// <param name="connection">Access to the repository.</param>
	/// <returns>Predicate that checks whether the product with the given ID exists and contains leader template families.</returns>
	/// <remarks>Product IDs that have already been validated successfully are remembered, so that subsequent checks don't access the repository.
	/// The returned predicate is not thread-safe.</remarks>
	private static Predicate<ModelId> GetBasicTemplateProductValidator(IRepositoryAccess connection)
	{
		// Only successful checks are cached; a product that failed is looked up again on every
		// call.
		var alreadyValidatedLeaderByTemplateProducts = new HashSet<ModelId>();
		return id =>
		{
			if (alreadyValidatedLeaderByTemplateProducts.Contains(id))
			{
				return true;
			}

			// A product passes only if it exists and holds at least one leader template family.
			if (connection.TryGetProduct(id, out var product)
			    && product.ContainsPredefinedFamilies<ILeaderTemplate>())
			{
				alreadyValidatedLeaderByTemplateProducts.Add(id);
				return true;
			}

			return false;
		};
	}
}
