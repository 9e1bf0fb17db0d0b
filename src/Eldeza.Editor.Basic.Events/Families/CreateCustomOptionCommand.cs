/*
 * Immutable request to create a named custom option together with its initial property
 * definitions, each a name paired with a type definition id.
 */
using System.Collections.Generic;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class CreateCustomOptionCommand : IRepositoryCommand<EmptyOutput>
{
    public CreateCustomOptionCommand(string optionName,
                                     IReadOnlyList<CreateCustomOptionPropertyData> properties)
    {
        ThrowIf.Argument.IsNull(optionName);
        // Both the name and the list are guarded against null; the list reference is kept as
        // passed and its items are not checked here.
        ThrowIf.Argument.IsNull(properties);
            
        OptionName = optionName;
        Properties = properties;
    }

    public string Name
    {
        get { return Strings.CreateCustomOptionCommand; }
    }
    
    public IReadOnlyList<CreateCustomOptionPropertyData> Properties { get; }
    
    public string OptionName { get; }
}
