/*
 * Supplies the localized Strings.RepeatAlongAxis text as the description that the attribute on
 * RepeatAlongAxisCadCommand refers to.
 */
using Eldeza.CadCommands;

namespace Eldeza.CadProjectDemo.Commands
{
    using Eldeza.CadViewDocuments;

    using Eldeza.CadViewDocuments.Resources;

    internal sealed class RepeatAlongAxisCommandDescriptionProvider : ICommandDescriptionProvider
    {
        public string Description
        {
            get
            {
                return Strings.RepeatAlongAxis;
            }
        }
    }
}
