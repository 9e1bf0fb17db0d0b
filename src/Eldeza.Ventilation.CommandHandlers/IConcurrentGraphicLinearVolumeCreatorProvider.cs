using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Ventilation.Commands;

namespace Eldeza.Ventilation.CommandHandlers;

/// <summary>
/// Chooses the linear volume creator for a <see cref="CreateLinearVolumeCommand"/>.
/// </summary>
public interface IConcurrentGraphicLinearVolumeCreatorProvider
{
	/// <summary>
	/// The one creator that supports the command, else the default one; false when more than one supports it.
	/// </summary>
	bool TryProvide(CreateLinearVolumeCommand input, RepositoryWriteAccess access,
		[MaybeNullWhen(false)] out IConcurrentGraphicLinearVolumeCreator graphicLinearVolumeCreator);
}
