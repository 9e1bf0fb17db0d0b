namespace Eldeza.CadProjectDemo.Commands.Leaders;

/// <inheritdoc cref="Eldeza.CadCommands.ICommandDescriptionProvider" />
internal sealed class AddLeaderByLeaderTemplateCommandDescriptionProvider : Eldeza.CadCommands.ICommandDescriptionProvider
{
    /// <inheritdoc />
    public string Description => Eldeza.Editor.Basic.Events.Resources.Strings.AddLeaderByLeaderTemplate;
}
