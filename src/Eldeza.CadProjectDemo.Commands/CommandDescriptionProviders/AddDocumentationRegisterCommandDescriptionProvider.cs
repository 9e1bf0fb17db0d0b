/*
 * Supplies the command description from the PlaceDocumentationRegister resource string; being
 * internal, it is visible only inside this assembly.
 */
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

internal sealed class AddDocumentationRegisterCommandDescriptionProvider : ICommandDescriptionProvider
{
        public String Description => Strings.PlaceDocumentationRegister;
}
