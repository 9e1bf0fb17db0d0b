/*
 * Finds the products that should accompany a product on import. It derives a joint elements
 * selection profile from the product and returns the ids of repository products that profile
 * matches. A product with no profile type, or a profile type with no equipment types, yields an
 * empty collection and no matching work. Otherwise the normalized profile is built for those
 * element types and handed to the profile matcher.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.EquipmentTypes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.ImportToProject;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsSelectionProfileImportCompanionProductsProvider : IConcurrentImportCompanionProductsProvider
{
	private readonly IConcurrentJointElementsEquipmentTypesProvider _equipmentTypesProvider;
	private readonly IConcurrentJointElementsSelectionProfileBuilder _profileBuilder;
	private readonly IConcurrentJointElementsSelectionProfileMatcher _profileMatcher;

	public ConcurrentJointElementsSelectionProfileImportCompanionProductsProvider(
		IConcurrentJointElementsEquipmentTypesProvider equipmentTypesProvider,
		IConcurrentJointElementsSelectionProfileBuilder profileBuilder,
		IConcurrentJointElementsSelectionProfileMatcher profileMatcher)
	{
		Guard.ThrowIf.Argument.IsNull(equipmentTypesProvider);
		Guard.ThrowIf.Argument.IsNull(profileBuilder);
		Guard.ThrowIf.Argument.IsNull(profileMatcher);

		_equipmentTypesProvider = equipmentTypesProvider;
		_profileBuilder = profileBuilder;
		_profileMatcher = profileMatcher;
	}

	public IReadOnlyCollection<ProductId> GetCompanionProducts(
		IRepositoryReadAccess readAccess,
		IReadOnlyProduct product)
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		Guard.ThrowIf.Argument.IsNull(product);

		// Either lookup failing means the product carries no usable profile, so there are no
		// companions.
		if (!product.TryGetProfileType(out JointElementsProfileType profileType) ||
			!_equipmentTypesProvider.TryGetEquipmentTypes(profileType, out Prisarix.Collections.WriteProtected.Constant.List.ConstantList<SelectionProfileJointElementType> elementTypes))
		{
			return [];
		}

		// The element types limit which matchers the built profile contains and so which products
		// can match.
		Data.JointElementsSelectionProfileData profile = _profileBuilder.BuildNormalized(product, elementTypes);

		// Only the product ids are returned; the matched element type and rule index are
		// discarded.
		return _profileMatcher.GetMatchingProducts(readAccess, profile).Keys;
	}
}
