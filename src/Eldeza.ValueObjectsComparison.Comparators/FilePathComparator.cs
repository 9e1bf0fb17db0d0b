/*
 * Equality-only comparator for FilePath. It requests just the Equatable operator group and leaves
 * equality to FilePath.Equals once both operands have passed a null guard.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class FilePathComparator : ValueObjectComparatorBase<FilePath>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

        /// <inheritdoc />
        protected override bool EqualsTo(FilePath left, FilePath right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            // Right is checked first, so when both operands are null the thrown error names right,
            // not left.
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            return left.Equals(right);

        }
    }
}
