/*
 * Looks up a stored joint element selection profile by the command's product id and returns the
 * products it matches, keyed by product id. The product is looked up first, then checked to carry
 * a selection-profile family. Its profile type is read next and mapped to joint element types,
 * which are used to build the normalized profile. The matcher then reads candidates through the
 * same read connection. Each of these steps can fail with one error message and a false return,
 * leaving output at its default. The three services are set once in the constructor and only read
 * afterwards.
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
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base.Resources;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.CommandHandlers;

/// <summary>
/// Выполняет <see cref="GetJointElementsSelectionProfileMatchingProductsCommand"/>.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetJointElementsSelectionProfileMatchingProductsCommandHandler :
		ConcurrentFallibleReadCommandHandler<
			ConstantDictionary<ProductId, JointElementsProfileMatch>, GetJointElementsSelectionProfileMatchingProductsCommand>
{
	#region Private fields

	private readonly IConcurrentJointElementsEquipmentTypesProvider _equipmentTypesProvider;
	private readonly IConcurrentJointElementsSelectionProfileBuilder _profileBuilder;
	/// <summary>
	/// Takes the built profile rather than the product, so matching depends only on what the
	/// builder produced.
	/// </summary>
	private readonly IConcurrentJointElementsSelectionProfileMatcher _profileMatcher;

	#endregion

	#region Construction and destruction

	/// <summary>
	/// Выполняет инициализацию <see cref="ConcurrentGetJointElementsSelectionProfileMatchingProductsCommandHandler"/>.
	/// </summary>
	public ConcurrentGetJointElementsSelectionProfileMatchingProductsCommandHandler(
			IConcurrentRepository repository,
			IConcurrentJointElementsEquipmentTypesProvider equipmentTypesProvider,
			IConcurrentJointElementsSelectionProfileBuilder profileBuilder,
			IConcurrentJointElementsSelectionProfileMatcher profileMatcher)
			: base(repository)
	{
		// The base constructor runs before these checks, so it receives repository before it is
		// checked here.
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
		Guard.ThrowIf.Argument.IsNull(equipmentTypesProvider, nameof(equipmentTypesProvider));
		Guard.ThrowIf.Argument.IsNull(profileBuilder, nameof(profileBuilder));
		Guard.ThrowIf.Argument.IsNull(profileMatcher, nameof(profileMatcher));

		_equipmentTypesProvider = equipmentTypesProvider;
		_profileBuilder = profileBuilder;
		_profileMatcher = profileMatcher;
	}

	#endregion

	#region ConcurrentFallibleReadCommandHandler members

	/// <summary>
	/// Выполняет обработку команды.
	/// </summary>
	protected override bool TryExecute(
			GetJointElementsSelectionProfileMatchingProductsCommand command,
			IRepositoryReadAccess readConnection,
			out ConstantDictionary<ProductId, JointElementsProfileMatch> output,
			[MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
	{
		Guard.ThrowIf.Argument.IsNull(command, nameof(command));
		Guard.ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));

		// Set before the checks so the out parameter is assigned on every failure path.
		output = default;

		// A missing product ends the command with an error message rather than an exception, and
		// nothing else is read in that case.
		if (!readConnection.TryGetProduct(command.ProfileId, out IReadOnlyProduct? profileProduct))
		{
			errorMessages = new[] { Strings.CannotAccessProduct };
			return false;
		}

		// A product with no selection-profile family is refused before its profile type is read.
		if (!profileProduct.ContainsPredefinedFamilies<IJointElementsSelectionProfile>())
		{
			errorMessages =
				new[] { Resources.Strings.ProductIsNotSelectionProfile };
			return false;
		}

		// The profile is built for the element types of its own profile type.
		if (!profileProduct.TryGetProfileType(out JointElementsProfileType profileType))
		{
			errorMessages =
				new[] { Resources.Strings.ProfileTypeNotDetermined };
			return false;
		}

		// The element types come from the profile type, not from the command, and if none can be
		// determined the command fails before any profile is built.
		if (!_equipmentTypesProvider.TryGetEquipmentTypes(profileType, out ConstantList<SelectionProfileJointElementType> jointElementTypes))
		{
			errorMessages =
				new[] { Resources.Strings.EquipmentTypesNotDetermined };
			return false;
		}

		// Building must follow the type checks, because it needs the element types resolved from
		// this product's own profile type.
		JointElementsSelectionProfileData profile = _profileBuilder.BuildNormalized(profileProduct, jointElementTypes);

		// The result maps each matching product id to its match; its content is decided entirely
		// by the matcher.
		output = _profileMatcher.GetMatchingProducts(readConnection, profile);
		// Success returns null messages, which is what the MaybeNullWhen(true) attribute allows;
		// every false return above sets a one-item message array instead.
		errorMessages = null;
		return true;
	}

	#endregion
}
