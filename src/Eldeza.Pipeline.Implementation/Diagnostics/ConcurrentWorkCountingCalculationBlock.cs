/*
 * Wraps a calculation block and forwards every call unchanged while recording work in one block's
 * counters. BuildData counts a build when it returns and NeedToBuild records each check with its
 * outcome. IsDataEqual counts an unchanged build only when the outputs compare equal. When the
 * inner block throws anything other than cancellation or a dependency evaluation failure, each of
 * these three counts an error and rethrows. GetFormattedName, InvalidateInput and AskForPrefetch
 * pass through without counting, and exceptions from them propagate uncounted.
 */
using System;
using Eldeza.Functional;


namespace Eldeza.Pipeline.Implementation.Diagnostics
{
    /// <summary>
    /// Decorator that counts <see cref="IConcurrentCalculationBlock{TInput,TOutput}.BuildData"/> and
    /// <see cref="IConcurrentCalculationBlock{TInput,TOutput}.NeedToBuild"/> per-block diagnostics.
    /// </summary>
    internal sealed class ConcurrentWorkCountingCalculationBlock<TInput, TOutput> : IConcurrentCalculationBlock<TInput, TOutput>
    {
        private readonly IConcurrentCalculationBlock<TInput, TOutput> _block;
        /// <summary>
        /// Owned per block; the pipeline builder obtains these through
        /// RegistrationContext.CreateBlockCounters when work counting is enabled.
        /// </summary>
        private readonly ConcurrentPipelineBlockWorkCounters _workCounters;

        public ConcurrentWorkCountingCalculationBlock(
            IConcurrentCalculationBlock<TInput, TOutput> block,
            ConcurrentPipelineBlockWorkCounters workCounters)
        {
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(block, nameof(block));
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(workCounters, nameof(workCounters));

            _block = block;
            _workCounters = workCounters;
        }


        public string GetFormattedName() => _block.GetFormattedName();


        public void InvalidateInput(
            IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<TInput> invalidator)
        {
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));

            // Invalidation is forwarded without counting anything.
            _block.InvalidateInput(changedInputsProvider, evaluator, invalidator);
        }


        public TOutput BuildData(TInput input, Optional<TOutput> currentResult, IDependenciesEvaluator evaluator)
        {
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(input, nameof(input));
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

            TOutput result;
            // Only the inner call sits inside the try, so an exception from CountBuild afterwards
            // is never miscounted as a block error.
            try
            {
                result = _block.BuildData(input, currentResult, evaluator);
            }
            catch (Exception exception) when (IsBlockFailure(exception))
            {
                _workCounters.CountError();
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
            _workCounters.CountBuild();
            return result;
        }


        public void AskForPrefetch(TInput input, IPrefetcher prefetcher)
        {
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(input, nameof(input));
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(prefetcher, nameof(prefetcher));

            _block.AskForPrefetch(input, prefetcher);
        }


        public bool NeedToBuild(TInput input, TOutput currentResult, IDependenciesEvaluator evaluator)
        {
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(input, nameof(input));
            Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

            bool result;
            try
            {
                result = _block.NeedToBuild(input, currentResult, evaluator);
            }
            catch (Exception exception) when (IsBlockFailure(exception))
            {
                _workCounters.CountError();
                throw;
            }
            // The outcome is passed along so the counters can tell checks that demanded a build
            // from those that did not.
            _workCounters.CountNeedToBuildCheck(result);
            return result;
        }


        public bool IsDataEqual(TOutput left, TOutput right)
        {
            bool result;
            try
            {
                result = _block.IsDataEqual(left, right);
            }
            catch (Exception exception) when (IsBlockFailure(exception))
            {
                _workCounters.CountError();
                throw;
            }
            // A false comparison counts nothing; only equal outputs register as an unchanged
            // build.
            if (result)
                _workCounters.CountUnchangedBuild();
            return result;
        }


        /// <summary>
        /// Cancellation and dependency evaluation failures are not block failures,
        /// so they must not be reported as block errors.
        /// </summary>
        private static bool IsBlockFailure(Exception exception) =>
            exception is not OperationCanceledException &&
            exception is not DependencyEvaluationFailedException;
    }
}
