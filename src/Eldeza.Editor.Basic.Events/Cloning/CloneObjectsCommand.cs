using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Cloning;

/// <summary>
/// Fallible command that clones the sources of <see cref="CloningInfo"/>, each moved by its transformation, into the
/// destination product and view; sent by the drawing's copy/paste of view entities.
/// </summary>
public sealed class CloneObjectsCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public CloneObjectsCommand(CloningMultipleObjectsInfo cloningInfo)
    {
        // A default info (no source list) is rejected; an empty list passes.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cloningInfo.Sources.IsValid, nameof(cloningInfo));

        CloningInfo = cloningInfo;
    }

    public CloningMultipleObjectsInfo CloningInfo { get; }

    public string Name => Strings.CloneObjectsCommand;
}
