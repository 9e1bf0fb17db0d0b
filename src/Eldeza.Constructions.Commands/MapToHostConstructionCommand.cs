using Eldeza.Constructions.Commands.Resources;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Команда привязки экземпляра объекта к привязанной модели конструкций.
/// </summary>
public sealed class MapToHostConstructionCommand : IFallibleRepositoryCommand<EmptyOutput>
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="mapping">Параметры привязки.</param>
	public MapToHostConstructionCommand(InstanceConstructionMapping mapping)
	{
		// The mapping validated its own nesting rules when it was built, so this command only
		// checks for null.
		Guard.ThrowIf.Argument.IsNull(mapping);

		Mapping = mapping;
	}


	/// <inheritdoc/>
	public string Name => Strings.MapToHostConstructionCommand;

	/// <summary>
	/// Параметры привязки.
	/// </summary>
	public InstanceConstructionMapping Mapping { get; }
}
