/*
 * Adds a leader to a product instance's view by copying it from a selected leader template, inside
 * one repository transaction. TryHandle runs Execute through the repository and captures its
 * fallible output in a local variable. Execute resolves the target instance and view, then
 * AddLeaderBySelectedTemplate checks that the template product holds leader templates and matches
 * the instance's required families, and walks the template view's leaders. TryAttachLeader skips a
 * leader whose derived family is missing or already referenced. Otherwise it writes a reference
 * family, unlocks the derived leader's properties and binds its position. The first leader that
 * attaches ends the walk with success, and a failure result is returned only if none does.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.Functional;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ModelsRepository.FamiliesByTemplate;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

/// <summary>
/// Instances are scoped per lifetime scope matching IProjectLifetimeTag, so one handler serves all
/// commands within that scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddLeaderByLeaderTemplateCommandHandler :
	IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddLeaderByLeaderTemplateCommand>
{
	public ConcurrentAddLeaderByLeaderTemplateCommandHandler(IConcurrentRepository repository,
		IConcurrentLeaderTransformer leaderTransformer, IFamilyByTemplateTranslator familyByTemplateTranslator,
		IConcurrentFamilyFacadeSchema familyFacadeSchema)
	{
		Guard.ThrowIf.Argument.IsNull(leaderTransformer);
		Guard.ThrowIf.Argument.IsNull(familyByTemplateTranslator);
		Guard.ThrowIf.Argument.IsNull(repository);
		Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);

		this._repository = repository;
		this._familyByTemplateTranslator = familyByTemplateTranslator;
		this._leaderTransformer = leaderTransformer;
		this._familyFacadeSchema = familyFacadeSchema;
	}

	public bool TryHandle(AddLeaderByLeaderTemplateCommand input,
		[MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput>? output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		// Set only from inside the transaction lambda, so it stays null if the repository never
		// runs the lambda.
		IFallibleCommandOutput<EmptyOutput>? outputResult = null;

		// The returned boolean reports only whether the transaction ran; a domain failure from
		// Execute still gives true, with a failed output.
		var success = _repository.TryExecuteTransaction(access => { outputResult = Execute(access, input); },
			TransactionDescription.AddingGraphicObject);

		if (success)
		{
			// A successful transaction must have run the lambda, so a null result here throws
			// instead of handing back a true with no output.
			Guard.ThrowIf.Variable.IsNull(outputResult);

			output = outputResult;

			return true;
		}

		// Matches the MaybeNullWhen(false) contract: callers get null output only when false is
		// returned.
		output = null;

		return success;
	}

	private readonly IConcurrentRepository _repository;
	private readonly IConcurrentLeaderTransformer _leaderTransformer;
	private readonly IFamilyByTemplateTranslator _familyByTemplateTranslator;
	private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;

	/// <summary>
	/// A product id that cannot be resolved counts as "not a DWG view template" and yields false,
	/// not an error.
	/// </summary>
	private static bool IsDwgViewTemplateProduct(IRepositoryReadAccess readAccess, ModelId productId)
	{
		return readAccess.TryGetProduct(productId, out var product)
		       && product.ContainsPredefinedFamilies<IDwgViewTemplate>();
	}

	private IFallibleCommandOutput<EmptyOutput> Execute(RepositoryWriteAccess access,
		AddLeaderByLeaderTemplateCommand input)
	{
		// The instance is checked before the view, so when both are missing the caller sees only
		// the instance message.
		if (!access.TryGetProductInstance(input.ProductInstanceToAttachLeader, out var productInstanceComposition))
		{
			return FallibleCommandOutput.Fail(Strings.CannotAccessProductInstance);
		}

		if (!access.TryGetProductView(input.ViewId, out var view))
		{
			return FallibleCommandOutput.Fail(Strings.CannotAccessProductView);
		}

		// The instance is passed on read-only while the view stays writable, since only the view
		// receives new families.
		var ownersOfNewLeader = new OwnersOfNewLeader(view, productInstanceComposition.AsReadOnly());

		return AddLeaderBySelectedTemplate(access, ownersOfNewLeader, input.SelectedLeaderTemplate,
			input.PositionParameters);
	}

	private IFallibleCommandOutput<EmptyOutput> AddLeaderBySelectedTemplate(
		RepositoryWriteAccess access,
		in OwnersOfNewLeader ownersOfNewLeader,
		ViewId selectedLeaderTemplateViewId,
		in LeaderPositionParameters leaderPositionParameters)
	{
		// The template's product is found from the model part of the selected view id; the same id
		// later fetches the template view itself.
		var modelId = selectedLeaderTemplateViewId.DataObjectId.ModelId;

		var hasLeaderTemplate = access.ReadAccess.TryGetProduct(modelId, out var leaderTemplateProduct) &&
		                        leaderTemplateProduct.ContainsPredefinedFamilies<ILeaderTemplate>();

		if (!hasLeaderTemplate)
		{
			return FallibleCommandOutput.Fail(Strings.CannotGetProductThatMatchesTemplate);
		}

		var puppedFromTemplate = _familyByTemplateTranslator.DoesMatchRequiredFamilies(
			access.ReadAccess,
			leaderTemplateProduct!,
			ownersOfNewLeader.ProductInstance);

		if (!puppedFromTemplate)
		{
			return FallibleCommandOutput.Fail(Strings.LeaderTemplateDoesNotMatchSelectedObject);
		}

		if (!access.ReadAccess.TryGetProductView(selectedLeaderTemplateViewId,
			    out var leaderTemplateView))
		{
			return FallibleCommandOutput.Fail(Strings.CannotAccessLeaderView);
		}

		// Leaders are tried in the order GetPredefinedFamilies yields them, and the first that
		// attaches wins. For example, with template leaders A and B where A already has a
		// reference for this instance, A returns false and B is attached.
		foreach (var leaderTemplate in leaderTemplateView.GetPredefinedFamilies<ILeaderBase>())
		{
			var attached =
				TryAttachLeader(
					leaderTemplate,
					access,
					ownersOfNewLeader,
					leaderPositionParameters);

			if (attached)
			{
				return FallibleCommandOutput.Success();
			}
		}

		// Also reached when the template view holds no leader families at all.
		return FallibleCommandOutput.Fail(Strings.NoMatchingLeaderFound);
	}

	private bool TryAttachLeader(
		ReadOnlyViewPredefinedFamily<ILeaderBase> originalLeader,
		RepositoryWriteAccess access,
		OwnersOfNewLeader ownersOfNewLeader,
		in LeaderPositionParameters positionParameters)
	{
		var productInstance = ownersOfNewLeader.ProductInstance;
		var view = ownersOfNewLeader.View;

		// The id is derived from the template leader, the target instance and the target view
		// together, so one template leader gives a different id for each instance or view.
		var leaderByTemplateId =
			FamilyByTemplateIdProvider.CreateFamilyIdByLeaderTemplate(
				originalLeader.Id,
				productInstance.Id,
				view.Id);

		IPredefinedFamily leaderFromTemplate;
		
		// With no family under the derived id, this template leader is skipped and the caller
		// tries the next one.
		if (!access.TryGetPredefinedFamily(leaderByTemplateId, out leaderFromTemplate!))
		{
			return false;
		}
		
		// Prevents a second reference for the same template leader and instance in this view.
		// Returning false makes the caller move on to the next template leader instead of failing.
		var leaderByTemplateAlreadyExists =
		    LeaderByTemplateContainingValidator
			    .ContainsLeaderByTemplate(
				    ownersOfNewLeader.View.AsReadOnly(),
				    ownersOfNewLeader.ProductInstance,
				    originalLeader.Id);

		if (leaderByTemplateAlreadyExists)
		{
			return false;
		}
		
		// The reference is written before properties are unlocked and the position is bound, all
		// in the caller's transaction; the facade is no single family, a view holds one per
		// template leader and instance.
		var referenceFamily = view.AddFamilyOrThrow(_familyFacadeSchema.GetPredefinedFamilyDescription(typeof(ITemplateLeaderReference))!);
		new ViewPredefinedFamily<ITemplateLeaderReference>(access.GetPredefinedFamily(referenceFamily.Id))
			.EditableFacade()
			.SetProperty(l => l.TemplateLeaderId, originalLeader.Id)
			.SetProperty(l => l.ProductInstanceId, productInstance.Id);

		// Every property of the derived leader is unlocked, so none keeps a lock inherited from an
		// earlier context.
		foreach (var leaderFromTemplateFamilyProperty in leaderFromTemplate.GetProperties())
		{
			leaderFromTemplateFamilyProperty.UnlockAcrossAllPreviousContexts();
		}

		// The instance's own model decides the binding kind. When that product holds DWG view
		// template families, the whole leader is bound regardless of the template leader's
		// setting.
		var currentDwgTemplateModelId =
			productInstance.Id.DataObjectId.ModelId;

		var bindingKind = IsDwgViewTemplateProduct(access.ReadAccess, currentDwgTemplateModelId)
			? LeaderPositionBindingKind.WholeLeader
			: originalLeader.Facade().PositionBindingKind;

		_leaderTransformer.BindLeaderPositionToProductInstance(access.ReadAccess,
			leaderFromTemplate.AsPredefined<ILeaderBase>(),
			bindingKind,
			productInstance.Id,
			in positionParameters);

		return true;
	}

	/// <summary>
	/// Pairs the target view and instance with value equality over both members, using the default
	/// comparers for each. ToString prints in the form "OwnersOfNewLeader { View = …,
	/// ProductInstance = … }".
	/// </summary>
	private readonly struct OwnersOfNewLeader : IEquatable<OwnersOfNewLeader>
	{
		public OwnersOfNewLeader(IProductView View, IReadOnlyProductInstance ProductInstance)
		{
			this.View = View;
			this.ProductInstance = ProductInstance;
		}

		public IProductView View { get; init; }

		public IReadOnlyProductInstance ProductInstance { get; init; }

		public override string ToString()
		{
			var builder = new System.Text.StringBuilder();
			builder.Append(nameof(OwnersOfNewLeader));
			builder.Append(" { ");
			if (PrintMembers(builder))
			{
				builder.Append(' ');
			}

			builder.Append('}');
			return builder.ToString();
		}

		private bool PrintMembers(System.Text.StringBuilder builder)
		{
			builder.Append(nameof(View));
			builder.Append(" = ");
			builder.Append((object?)this.View);
			builder.Append(", ");
			builder.Append(nameof(ProductInstance));
			builder.Append(" = ");
			builder.Append((object?)this.ProductInstance);
			return true;
		}

		public static bool operator !=(OwnersOfNewLeader left, OwnersOfNewLeader right)
		{
			return !(left == right);
		}

		public static bool operator ==(OwnersOfNewLeader left, OwnersOfNewLeader right)
		{
			return left.Equals(right);
		}

		public override int GetHashCode()
		{
			// Uses the same default comparers as Equals, so equal pairs always get equal hashes.
			return EqualityComparer<IProductView>.Default.GetHashCode(View) * -1521134295 +
			       EqualityComparer<IReadOnlyProductInstance>.Default.GetHashCode(ProductInstance);
		}

		public override bool Equals(object? obj)
		{
			// Any null or non-OwnersOfNewLeader argument gives false.
			return obj is OwnersOfNewLeader && Equals((OwnersOfNewLeader)obj);
		}

		public bool Equals(OwnersOfNewLeader other)
		{
			return EqualityComparer<IProductView>.Default.Equals(View, other.View) &&
			       EqualityComparer<IReadOnlyProductInstance>.Default.Equals(ProductInstance, other.ProductInstance);
		}

		/// <summary>
		/// Allows positional deconstruction such as var (view, instance) = owners.
		/// </summary>
		public void Deconstruct(out IProductView View, out IReadOnlyProductInstance ProductInstance)
		{
			View = this.View;
			ProductInstance = this.ProductInstance;
		}
	}
}
