#nullable disable
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// Short and full names of source and destination constructions shared by object group replacement rows.
/// </summary>
internal class ConstructionNames
{
    private readonly ConstantList<ConstructionPath> _sourcePaths;
    private readonly ConstantList<ConstructionPath> _destinationPaths;
    /// <summary>
    /// Holds destination names by construction id.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, string> _destinationNamesByConstruction = new();

    /// <summary>
    /// Both path lists must be initialized structs; they are stored as given.
    /// </summary>
    internal ConstructionNames(ConstantList<ConstructionPath> sourcePaths, ConstantList<ConstructionPath> destinationPaths)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourcePaths.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(destinationPaths.IsValid);

        _sourcePaths = sourcePaths;
        _destinationPaths = destinationPaths;
    }

    /// <summary>
    /// The shortest end of the source construction's path that tells it from the other sources.
    /// </summary>
    internal string GetSourceName(ConstructionPath sourcePath)
    {
        Guard.ThrowIf.Argument.IsNull(sourcePath, nameof(sourcePath));
        return sourcePath.GetDisplayName(_sourcePaths.AsReadOnly());
    }

    /// <summary>
    /// The shortest end of the candidate construction's path that tells it from the other destinations.
    /// </summary>
    internal string GetDestinationName(Eldeza.Constructions.Commands.ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

        if (!_destinationNamesByConstruction.TryGetValue(candidate.ConstructionId, out var name))
        {
            name = candidate.Path.GetDisplayName(_destinationPaths.AsReadOnly());
            _destinationNamesByConstruction.Add(candidate.ConstructionId, name);
        }

        return name;
    }
}
