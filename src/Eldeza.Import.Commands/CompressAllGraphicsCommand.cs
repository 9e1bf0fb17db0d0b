/*
 * A parameterless repository command, known only by its display name, whose handler yields
 * EmptyOutput.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Import.Commands;

public sealed class CompressAllGraphicsCommand : IRepositoryCommand<EmptyOutput>
{
  public string Name => Strings.CompressAllGraphicsCommand;
}
