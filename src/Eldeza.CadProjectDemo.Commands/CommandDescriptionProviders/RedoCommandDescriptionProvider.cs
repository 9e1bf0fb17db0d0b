using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

/// <summary>
/// Provides command description for <see cref="RedoCommand"/>.
/// </summary>
public sealed class RedoCommandDescriptionProvider : EmptySelectionSetCommandDescriptionProvider
{ }
