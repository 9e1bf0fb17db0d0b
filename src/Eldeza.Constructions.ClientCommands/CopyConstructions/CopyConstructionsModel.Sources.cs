using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions
{
    /// <summary>
    /// The copied sources with the decisions of the copy dialog applied.
    /// </summary>
    public sealed partial class CopyConstructionsModel
    {
        /// <summary>
        /// The sources the copy keeps, in their order, moved by the shared shift and carrying the recorded decisions.
        /// </summary>
        private ConstantList<CloneSourceInfo> ResolveSources(ResolvedSourceDetails details)
        {
            var resolvedSources = ConstantList.CreateBuilder<CloneSourceInfo>(_sources.Count);
            foreach (var source in _sources)
            {
                if (details.TryResolve(source, Placement.Shift, out var resolvedSource))
                    resolvedSources.Add(resolvedSource!);
            }

            return resolvedSources.MoveToConstant();
        }
    }
}
