/*
 * Carries the kind, name and number for creating a construction as a repository command typed on
 * ModelId, and exposes a display name taken from the localized resources.
 */
using Eldeza.Constructions.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Creates a construction in the product model.
/// </summary>
public sealed class CreateConstructionCommand : IFallibleRepositoryCommand<ModelId>
{
    public CreateConstructionCommand(ConstructionKind kind, string constructionName, string constructionNumber)
    {
        // The name must be non-empty, but the number is only checked for null, so an empty number
        // is accepted.
        Guard.ThrowIf.Argument.IsNullOrEmpty(constructionName, nameof(constructionName));
        Guard.ThrowIf.Argument.IsNull(constructionNumber, nameof(constructionNumber));
        Kind = kind;
        ConstructionName = constructionName;
        ConstructionNumber = constructionNumber;
    }

    public string Name => Strings.CreateConstructionCommand;

    public ConstructionKind Kind { get; }

    public string ConstructionName { get; }

    public string ConstructionNumber { get; }
}
