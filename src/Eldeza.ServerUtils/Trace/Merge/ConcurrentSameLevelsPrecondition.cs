/*
 * Lets two traces merge only if both report the same current level id. The check reads each
 * trace's IProductCurrentLevel and compares LevelId, and nothing else about the traces.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace.Merge {
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSameLevelsPrecondition : IConcurrentTraceMergePrecondition
    {
        public bool Check(IReadOnlyProductInstance traceToStretch, IReadOnlyProductInstance traceToRemove) {
            Guard.ThrowIf.Argument.IsNull(traceToStretch, nameof(traceToStretch));
            Guard.ThrowIf.Argument.IsNull(traceToRemove, nameof(traceToRemove));
            // The result depends only on LevelId's Equals; a null trace has already thrown above,
            // before any family lookup.
            return traceToStretch.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>().Facade().LevelId.Equals(traceToRemove.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>().Facade().LevelId);
        }
    }
}
