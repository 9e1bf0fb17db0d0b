/*
 * Reads one stored joint element selection profile and prepares everything the profile editor
 * needs, through the read connection given by the fallible read base class. The handler resolves
 * the profile product, its profile type and that type's joint element types, and stops with a
 * single error message at the first of these that fails. It then loads the available products
 * catalog and readable type names, builds and simplifies the profile, and looks up the unavailable
 * master products that the simplified rules refer to. One instance serves each project lifetime
 * scope, and it holds the five injected services only to read from them.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.EquipmentTypes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base.Resources;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.JointElementsSelectionProfile.CommandHandlers;

/// <summary>
/// Выполняет <see cref="GetJointElementsSelectionProfileEditingDataCommand"/>.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetJointElementsSelectionProfileEditingDataCommandHandler :
		ConcurrentFallibleReadCommandHandler<JointElementsSelectionProfileEditingData, GetJointElementsSelectionProfileEditingDataCommand>
{
	#region Private fields

	private readonly IConcurrentJointElementsEquipmentTypesProvider _equipmentTypesProvider;
	private readonly IConcurrentFamilyFacadeSchema _facadeSchema;
	private readonly IConcurrentJointElementsProductsProvider _productsProvider;
	private readonly IConcurrentJointElementsSelectionProfileBuilder _profileBuilder;
	private readonly IConcurrentJointElementsSelectionProfileSimplifier _profileSimplifier;

	#endregion

	#region Construction and destruction

	/// <summary>
	/// Выполняет инициализацию <see cref="ConcurrentGetJointElementsSelectionProfileEditingDataCommandHandler"/>.
	/// </summary>
	public ConcurrentGetJointElementsSelectionProfileEditingDataCommandHandler(
			IConcurrentRepository repository,
			IConcurrentJointElementsEquipmentTypesProvider equipmentTypesProvider,
			IConcurrentFamilyFacadeSchema facadeSchema,
			IConcurrentJointElementsProductsProvider productsProvider,
			IConcurrentJointElementsSelectionProfileBuilder profileBuilder,
			IConcurrentJointElementsSelectionProfileSimplifier profileSimplifier)
			: base(repository)
	{
		// The base constructor has already received the repository by the time this guard runs.
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
		Guard.ThrowIf.Argument.IsNull(equipmentTypesProvider, nameof(equipmentTypesProvider));
		Guard.ThrowIf.Argument.IsNull(facadeSchema, nameof(facadeSchema));
		Guard.ThrowIf.Argument.IsNull(productsProvider, nameof(productsProvider));
		Guard.ThrowIf.Argument.IsNull(profileBuilder, nameof(profileBuilder));
		Guard.ThrowIf.Argument.IsNull(profileSimplifier, nameof(profileSimplifier));

		_equipmentTypesProvider = equipmentTypesProvider;
		_facadeSchema = facadeSchema;
		_productsProvider = productsProvider;
		_profileBuilder = profileBuilder;
		_profileSimplifier = profileSimplifier;
	}

	#endregion

	#region ConcurrentFallibleReadCommandHandler members

	/// <summary>
	/// Выполняет обработку команды.
	/// </summary>
	protected override bool TryExecute(
			GetJointElementsSelectionProfileEditingDataCommand command,
			IRepositoryReadAccess readConnection,
			[MaybeNullWhen(false)] out JointElementsSelectionProfileEditingData output,
			[MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
	{
		Guard.ThrowIf.Argument.IsNull(command, nameof(command));
		Guard.ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));

		// Output is cleared first so that every failure path below leaves it null; errorMessages
		// is assigned separately on each branch.
		output = null;

		// An unreadable product ID gets the shared base-resources message, not one of this
		// module's own strings.
		if (!readConnection.TryGetProduct(command.ProfileId, out IReadOnlyProduct? profileProduct))
		{
			errorMessages = new[] { Strings.CannotAccessProduct };
			return false;
		}

		// The extension fails unless TryGetSingle finds the profile predefined family on the
		// product, so the product must carry that family for the profile type to be known.
		if (!profileProduct.TryGetProfileType(out JointElementsProfileType profileType))
		{
			errorMessages =
				new[] { Resources.Strings.ProfileTypeNotDetermined };
			return false;
		}

		// The element type list found here drives every later step: the catalog, the type names,
		// building and simplifying.
		if (!_equipmentTypesProvider.TryGetEquipmentTypes(
			profileType, out ConstantList<SelectionProfileJointElementType> jointElementTypes))
		{
			errorMessages =
				new[] { Resources.Strings.EquipmentTypesNotDetermined };
			return false;
		}

		// The available products depend only on the element types, not on the profile's content.
		JointElementsProductsCatalog productsCatalog = _productsProvider.GetAvailableJointProducts(readConnection, jointElementTypes);
		JointElementTypeNames typeNames = JointElementTypeNamesFactory.Create(_facadeSchema, jointElementTypes);

		// The collector is given the type names so that its messages can name element types in
		// readable form; its Collect result becomes the issues part of the output.
		var issuesCollector = new JointElementsSelectionProfileIssuesCollector(typeNames);

		JointElementsSelectionProfileData profile =
			_profileBuilder.BuildNormalized(profileProduct, jointElementTypes);

		// Simplification must follow building: it works on the built profile.
		JointElementsSelectionProfileSimplifiedForEditor simplifiedProfile =
			_profileSimplifier.Simplify(profile, jointElementTypes);

		// This step runs last because it needs the simplified profile: only master products
		// referenced by its rules are checked for availability.
		UnavailableJointElementProducts unavailableProductsCatalog =
			_productsProvider.GetUnavailableJointProducts(readConnection, GetMasterProductIds(simplifiedProfile), jointElementTypes);

		output = new JointElementsSelectionProfileEditingData(
			simplifiedProfile,
			typeNames,
			productsCatalog,
			unavailableProductsCatalog,
			issuesCollector.Collect());

		errorMessages = null;
		return true;
	}

	#endregion

	#region Private members

	/// <summary>
	/// Walks every rule of every matcher in order, skips empty master product IDs, and lets the set
	/// drop repeats; for example, rules with A, empty, A and B yield {A, B}.
	/// </summary>
	private static ConstantSet<ProductId> GetMasterProductIds(
			JointElementsSelectionProfileSimplifiedForEditor simplifiedProfile)
	{
		ConstantSet<ProductId>.Builder builder = ConstantSet.CreateBuilder<ProductId>();

		foreach (JointElementMatcherSimplifiedForEditor matcher in simplifiedProfile.OrderedMatchers)
		{
			foreach (JointElementSelectionRuleSimplifiedForEditor rule in matcher.OrderedRules)
			{
				if (!rule.MasterProductId.IsEmpty())
				{
					builder.Add(rule.MasterProductId);
				}
			}
		}

		return builder.MoveToConstant();
	}

	#endregion
}
