using Prisarix.Common.Guard;


namespace Eldeza.Pipeline.Implementation.Diagnostics
{
    /// <summary>
    /// Build events of one recursion level, forwarded to the thread's
    /// <see cref="ConcurrentPipelineThreadBuildCounters"/>.
    /// </summary>
    internal readonly struct PipelineBuildFrame
    {
        /// <summary>
        /// A readonly struct, so creating a frame per level allocates nothing on the heap.
        /// </summary>
        private readonly ConcurrentPipelineThreadBuildCounters _threadCounters;
        /// <summary>
        /// The recursion level this frame reports under; timing is kept per depth on the thread.
        /// </summary>
        private readonly int _depth;
        private readonly ConcurrentPipelineBlockWorkCounters _block;

        public PipelineBuildFrame(
            ConcurrentPipelineThreadBuildCounters threadCounters,
            int depth,
            ConcurrentPipelineBlockWorkCounters block)
        {
            Guard.ThrowIf.Argument.IsNull(threadCounters, nameof(threadCounters));
            Guard.ThrowIf.Argument.IsNull(block, nameof(block));

            _threadCounters = threadCounters;
            _depth = depth;
            _block = block;
        }


        /// <summary>
        /// The build lock was acquired for this level.
        /// </summary>
        public void OnLocked() => _threadCounters.OnLocked(_depth);


        /// <summary>
        /// The block computation started for this level.
        /// </summary>
        public void OnBuildStarted() => _threadCounters.OnBuildStarted(_depth);


        /// <summary>
        /// The build of this level finished.
        /// </summary>
        public void Exit<TInput>(TInput input)
        {
            Guard.ThrowIf.Argument.IsNull(input, nameof(input));

            // The block and input go with the exit so the timing can be attributed to them.
            _threadCounters.Exit(_depth, _block, input);
        }
    }
}
