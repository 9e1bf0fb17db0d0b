/*
 * Immutable view record holding an id, a name (which must not be null) and a flag for showing the
 * projection.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

public sealed class ProgramViewData : IProgramViewData
{
    public ProgramViewData(ViewId viewId, string name, bool showProjection)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        ViewId = viewId;
        Name = name;
        ShowProjection = showProjection;
    }

    public ViewId ViewId { get; }

    public string Name { get; }

    public bool ShowProjection { get; }
}
