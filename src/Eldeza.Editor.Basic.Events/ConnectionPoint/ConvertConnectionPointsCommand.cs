/*
 * Holds only the id of a connection product whose connection points are to be converted; the
 * command takes no other options and returns EmptyOutput.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.ConnectionPoint;

public sealed class ConvertConnectionPointsCommand : IRepositoryCommand<EmptyOutput>
{
    public ConvertConnectionPointsCommand(ModelId connectionProductId)
    {
        ConnectionProductId = connectionProductId;
    }

    public ModelId ConnectionProductId { get; }

    public string Name => Strings.ConvertConnectionPointsCommand;
}
