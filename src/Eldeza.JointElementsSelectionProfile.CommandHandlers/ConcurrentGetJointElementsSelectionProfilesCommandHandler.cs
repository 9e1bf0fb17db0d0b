/*
 * Lists the repository's products whose selection profile type matches the single profile type
 * defined by the repository's facade schema, together with readable names for that type's joint
 * element types. The supported type is worked out once, in the constructor, and each TryExecute
 * call reuses it. If the schema has no profile facade or several of them, that value is null, and
 * every execution fails with ProfileTypeNotDetermined. Otherwise each call reads all products,
 * filters them and returns their IDs and names.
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
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.JointElementsSelectionProfile.CommandHandlers;

/// <summary>
/// Выполняет <see cref="GetJointElementsSelectionProfilesCommand"/>.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetJointElementsSelectionProfilesCommandHandler :
		ConcurrentFallibleReadCommandHandler<JointElementsSelectionProfilesData, GetJointElementsSelectionProfilesCommand>
{
	#region Private fields

	private readonly IConcurrentJointElementsEquipmentTypesProvider _equipmentTypesProvider;
	private readonly IConcurrentFamilyFacadeSchema _facadeSchema;
	/// <summary>
	/// This is null when the schema does not define exactly one profile facade, and it is not
	/// recomputed for the lifetime of the instance.
	/// </summary>
	private readonly JointElementsProfileType? _supportedProfileType;

	#endregion

	#region Construction and destruction

	/// <summary>
	/// Выполняет инициализацию <see cref="ConcurrentGetJointElementsSelectionProfilesCommandHandler"/>.
	/// </summary>
	public ConcurrentGetJointElementsSelectionProfilesCommandHandler(
			IConcurrentRepository repository,
			IConcurrentJointElementsEquipmentTypesProvider equipmentTypesProvider,
			IConcurrentFamilyFacadeSchema facadeSchema)
			: base(repository)
	{
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
		Guard.ThrowIf.Argument.IsNull(equipmentTypesProvider, nameof(equipmentTypesProvider));
		Guard.ThrowIf.Argument.IsNull(facadeSchema, nameof(facadeSchema));

		_equipmentTypesProvider = equipmentTypesProvider;
		_facadeSchema = facadeSchema;
		// The schema is consulted here only, and TryExecute does not query it again for the
		// profile type.
		_supportedProfileType = GetSupportedProfileType(facadeSchema);
	}

	#endregion

	#region ConcurrentFallibleReadCommandHandler members

	/// <summary>
	/// Выполняет обработку команды.
	/// </summary>
	protected override bool TryExecute(
			GetJointElementsSelectionProfilesCommand command,
			IRepositoryReadAccess readConnection,
			[MaybeNullWhen(false)] out JointElementsSelectionProfilesData output,
			[MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
	{
		// The command is not checked because no value from it is used.
		Guard.ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));

		output = null;

		// The property pattern both rejects null and binds the non-null value for the steps below.
		if (_supportedProfileType is not { } profileType)
		{
			errorMessages =
				new[] { Resources.Strings.ProfileTypeNotDetermined };
			return false;
		}

		// The element types are used only for the names in the result, not for filtering products.
		if (!_equipmentTypesProvider.TryGetEquipmentTypes(profileType, out ConstantList<SelectionProfileJointElementType> jointElementTypes))
		{
			errorMessages =
				new[] { Resources.Strings.EquipmentTypesNotDetermined };
			return false;
		}

		IReadOnlyList<IReadOnlyProduct> products = readConnection.GetProducts();

		ConstantList<JointElementsSelectionProfileDescription>.Builder resultBuilder =
			ConstantList.CreateBuilder<JointElementsSelectionProfileDescription>();

		// A product is skipped if it has no determinable profile type or a different one, and the
		// kept products stay in the order GetProducts returned them.
		foreach (IReadOnlyProduct product in products.ToReadOnly())
		{
			if (!product.TryGetProfileType(out JointElementsProfileType productType) || productType != profileType)
			{
				continue;
			}

			resultBuilder.Add(new JointElementsSelectionProfileDescription(product.Id, product.GetProductName()));
		}

		output = new JointElementsSelectionProfilesData(
			resultBuilder.MoveToConstant(),
			JointElementTypeNamesFactory.Create(_facadeSchema, jointElementTypes));

		errorMessages = null;
		return true;
	}

	/// <summary>
	/// Возвращает тип профиля подбора соединительных элементов, поддерживаемый репозиторием.
	/// </summary>
	private static JointElementsProfileType? GetSupportedProfileType(IConcurrentFamilyFacadeSchema facadeSchema)
	{
		ConstantList<FamilyFacadeId> profileFacadeIds =
			facadeSchema.GetFacadeIdsByBaseType(typeof(IJointElementsSelectionProfile));

		// Exactly one facade gives a profile type; zero or two facades give null.
		return profileFacadeIds.Count != 1 ? null :
			new JointElementsProfileType(profileFacadeIds[0]);
	}

	#endregion
}
