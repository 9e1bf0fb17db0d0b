/*
 * Writes changes made in the profile editor back to a stored selection profile inside a
 * transaction described as UpdatingJointElementsSelectionProfile, which the rollback-on-failure
 * base class receives. The command carries only the simplified editor form, so the handler finds
 * the product by that form's profile ID and checks that it holds a selection profile family. It
 * then rebuilds the full normalized profile, merges the edits into it and writes the result back.
 * The result is only a success flag and error messages, because the output is empty.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Base.Resources;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.CommandHandlers;

/// <summary>
/// Выполняет <see cref="UpdateJointElementsSelectionProfileCommand"/>.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentUpdateJointElementsSelectionProfileCommandHandler : ConcurrentRollbackOnFailureCommandHandler<
		EmptyOutput, UpdateJointElementsSelectionProfileCommand>
{
	#region Private fields

	private readonly IConcurrentJointElementsSelectionProfileBuilder _profileBuilder;
	private readonly IConcurrentJointElementsSelectionProfileEditsApplier _editsApplier;
	private readonly IConcurrentJointElementsSelectionProfileUpdater _profileUpdater;

	#endregion

	#region Construction and destruction

	/// <summary>
	/// Выполняет инициализацию <see cref="ConcurrentUpdateJointElementsSelectionProfileCommandHandler"/>.
	/// </summary>
	public ConcurrentUpdateJointElementsSelectionProfileCommandHandler(
			IConcurrentRepository repository,
			IConcurrentJointElementsSelectionProfileBuilder profileBuilder,
			IConcurrentJointElementsSelectionProfileEditsApplier editsApplier,
			IConcurrentJointElementsSelectionProfileUpdater profileUpdater)
			: base(repository, new TransactionInfo(TransactionDescription.UpdatingJointElementsSelectionProfile, TransactionMode.Default))
	{
		// The base constructor has already been given the repository and transaction info before
		// this guard runs.
		Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
		Guard.ThrowIf.Argument.IsNull(profileBuilder, nameof(profileBuilder));
		Guard.ThrowIf.Argument.IsNull(editsApplier, nameof(editsApplier));
		Guard.ThrowIf.Argument.IsNull(profileUpdater, nameof(profileUpdater));

		_profileBuilder = profileBuilder;
		_editsApplier = editsApplier;
		_profileUpdater = profileUpdater;
	}

	#endregion

	#region ConcurrentRollbackOnFailureCommandHandler members

	/// <summary>
	/// Выполняет обработку команды.
	/// </summary>
	protected override bool TryExecute(
			UpdateJointElementsSelectionProfileCommand command,
			RepositoryWriteAccess writeAccess,
			out EmptyOutput output,
			[MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
	{
		Guard.ThrowIf.Argument.IsNull(command, nameof(command));

		// EmptyOutput carries no data, so its default value serves on both success and failure.
		output = default;

		JointElementsSelectionProfileSimplifiedForEditor profileSimplified = command.Profile;

		// The product ID comes from the edited profile itself, so the edits and their target
		// cannot disagree.
		if (!writeAccess.TryGetProduct(profileSimplified.ProfileId, out IProduct? profileProduct))
		{
			errorMessages = new[] { Strings.CannotAccessProduct };
			return false;
		}

		// A product without the selection profile family is rejected before any rebuild or write.
		if (!profileProduct.ContainsPredefinedFamilies<IJointElementsSelectionProfile>())
		{
			errorMessages =
				new[] { Resources.Strings.ProductIsNotSelectionProfile };
			return false;
		}

		// The current stored profile is rebuilt, for the element types the editor was given, so
		// that the edits are applied against it; the editor sends only a simplified form, and parts
		// it lacks come from here.
		JointElementsSelectionProfileData profile = _profileBuilder.BuildNormalized(
			profileProduct.AsReadOnly(), profileSimplified.OrderedMatchers.ToConstantList(matcher => matcher.ElementType));

		// The applier returns new profile data, and the product is not changed until the next
		// step.
		JointElementsSelectionProfileData updatedProfile = _editsApplier.Apply(profileSimplified, profile);

		// This is the only step that writes to the repository, and it is reached only after every
		// check has passed.
		_profileUpdater.Update(profileProduct, updatedProfile);

		errorMessages = null;
		return true;
	}

	#endregion
}
