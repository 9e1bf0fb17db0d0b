using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Факт назначения конструкций для вложенных экземплярных моделей.
    /// </summary>
    public sealed class NestedConstructionBindingTargets
    {
        /// <summary>
        /// Инициализирует факт назначения конструкций для вложенных экземплярных моделей.
        /// </summary>
        /// <param name="targets"> Назначения конструкций. </param>
        public NestedConstructionBindingTargets(ConstantList<NestedConstructionBindingTarget> targets)
        {
            // An uninitialized list is rejected, but an empty list and duplicate source models
            // within it are not checked here.
            Guard.ThrowIf.Argument.IsStructNotInitialized(targets.IsValid, nameof(targets));
            Targets = targets;
        }

        /// <summary>
        /// Назначения конструкций.
        /// </summary>
        public ConstantList<NestedConstructionBindingTarget> Targets { get; }
    }
}
