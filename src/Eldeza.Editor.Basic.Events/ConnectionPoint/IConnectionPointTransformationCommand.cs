using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.ConnectionPoint;

/// <summary>
/// A fallible command that transforms the graphic placement of one connection point instance.
/// </summary>
public interface IConnectionPointTransformationCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    /// <summary>
    /// The connection point instance whose placement is transformed.
    /// </summary>
    ProductInstanceId ConnectionPointId { get; }
}
