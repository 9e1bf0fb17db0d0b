using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

#nullable enable
namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
    /// <summary>
    /// Provides immutable information about object graphic detail levels, whether it should be updated and applies new graphics if needed
    /// </summary>
    internal sealed class ImmutableObjectGraphicDetailsController : IImmutableObjectGraphicDetailsController
    {
        private readonly int?                           _lastDrawnDetailsLevel;
        private readonly ImmutableArray<InstanceId>     _nestedInstancesWithLevelGraphics      = ImmutableArray<InstanceId>.Empty;
        private readonly ImmutableArray<PrecisionRange> _graphicDetailLevelThresholds = ImmutableArray<PrecisionRange>.Empty;


        private ImmutableObjectGraphicDetailsController(ImmutableArray<InstanceId>     nestedInstancesWithLevelGraphics,
                                                        ImmutableArray<PrecisionRange> graphicDetailLevelThresholds,
                                                        int?                           lastDrawnDetailsLevel)
        {
            _graphicDetailLevelThresholds             = graphicDetailLevelThresholds;
            _nestedInstancesWithLevelGraphics    = nestedInstancesWithLevelGraphics;
            _lastDrawnDetailsLevel                    = lastDrawnDetailsLevel;
        }

        #region IImmutableObjectGraphicDetailsController

        /// <summary>
        /// Initializes an empty instance
        /// </summary>
        public ImmutableObjectGraphicDetailsController()
        {
        }

        /// <summary>
        /// Resets the controller
        /// </summary>
        /// <returns>new empty controller</returns>
        public IImmutableObjectGraphicDetailsController Reset()
        {
            return new ImmutableObjectGraphicDetailsController();
        }

        /// <summary>
        /// Sets new thresholds for level of detail
        /// </summary>
        /// <param name="graphicThresholdsCollector">Graphics threshold collection</param>
        /// <param name="instancesWithGraphics">Object with graphics that have been updated</param>
        /// <returns>Dispatcher with updated state</returns>
        public IImmutableObjectGraphicDetailsController WithNewGraphicDetailLevels(GraphicThresholdsCollector graphicThresholdsCollector, IReadOnlySet<InstanceId> instancesWithGraphics)
        {
            Guard.ThrowIf.Argument.IsNull(graphicThresholdsCollector, nameof(graphicThresholdsCollector));
            Guard.ThrowIf.Argument.IsNull(instancesWithGraphics, nameof(instancesWithGraphics));

            // New levels clear the last drawn level to null, so the next comparison treats the
            // object as never drawn.
            return new ImmutableObjectGraphicDetailsController(
                instancesWithGraphics.ToImmutableArray(),
                graphicThresholdsCollector.GetSortedThresholds().ToImmutableArray(),
                null
                );
        }

        /// <summary>
        /// Compares view port precision with the last 
        /// </summary>
        /// <param name="targetPrecision">target precision</param>
        /// <param name="isVisible">is visible</param>
        /// <returns>Positive value if target requests higher affect detail level than the last requested</returns>
        public int CompareTargetAndCurrentDetailLevel(PrecisionRange targetPrecision, bool isVisible)
        {

            // Without thresholds or nested instances there is nothing to switch between, so the
            // levels are reported equal.
            if (_nestedInstancesWithLevelGraphics.Length == 0 || _graphicDetailLevelThresholds.Length == 0)
            {
                return 0;
            }
          
            
            // completely hide out object
            var targetPrecisionIndex = _graphicDetailLevelThresholds.Length;

            if (isVisible)
            {
               targetPrecisionIndex= GetDetailLevelForPrecision(targetPrecision, _graphicDetailLevelThresholds);
            }
            

            // With no level drawn yet, Length + 1 sits one past the hidden index, so any target,
            // even hidden, compares negative. For example, with 3 thresholds a hidden target gives
            // 3 - 4 = -1.
            var lastDrawnPrecisionIndex = _lastDrawnDetailsLevel ?? _graphicDetailLevelThresholds.Length + 1;//completely hide object 


            // The result is the difference of indices, not just a sign; with target 0 and last
            // drawn 2 the value is -2.
            return targetPrecisionIndex - lastDrawnPrecisionIndex;
        }

        /// <summary>
        /// Make precision with tolerance
        /// </summary>
        /// <param name="viewportPrecision">precision to extract from</param>
        /// <returns>best precision</returns>
        public PrecisionRange SelectPrecisionFromExistingSet(PrecisionRange viewportPrecision)
        {
            var foundInGraphics = GetDetailLevelForPrecision(viewportPrecision, _graphicDetailLevelThresholds);

            // A precision beyond the last threshold, or an empty threshold set, maps to MaxRange
            // instead of indexing out of bounds.
            if (foundInGraphics >=_graphicDetailLevelThresholds.Length)
            {
                return PrecisionRange.MaxRange;
            }
            return _graphicDetailLevelThresholds[foundInGraphics];

        }

        /// <summary>
        /// Defines whether object is in viewport
        /// </summary>
        /// <param name="filteringResult">Nested Instances results</param>
        /// <returns>True in one of nested instances is in viewport</returns>
        public bool IsObjectInViewport(IFrustumCullingResult filteringResult)
        {
            Guard.ThrowIf.Argument.IsNull(filteringResult, nameof(filteringResult));

            for (var i = 0; i < _nestedInstancesWithLevelGraphics.Length; i++)
            {
                var containerId = _nestedInstancesWithLevelGraphics[i];
                if (filteringResult.IsObjectInViewport(containerId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes down new detail level
        /// </summary>
        /// <param name="viewportPrecision">new last drawn precision</param>
        /// <param name="isVisible">is visible</param>
        /// <returns>instance with updated detail level</returns>
        public IImmutableObjectGraphicDetailsController UpdateDetailLevel(PrecisionRange viewportPrecision, bool isVisible)
        {
            bool allDataSet =_graphicDetailLevelThresholds.Length != 0 && _nestedInstancesWithLevelGraphics.Length != 0;

            // When the thresholds or instances are empty, or the object is invisible, the stored
            // level is the hidden index; with no thresholds that is 0.
            var newLastDrawnPrecisionIndex = allDataSet & isVisible ? GetDetailLevelForPrecision(viewportPrecision, _graphicDetailLevelThresholds)
                : _graphicDetailLevelThresholds.Length; //  completely hide object

            return new ImmutableObjectGraphicDetailsController(_nestedInstancesWithLevelGraphics, _graphicDetailLevelThresholds, newLastDrawnPrecisionIndex);
        }

        /// <summary>
        /// Gets precision that was requested last
        /// </summary>
        /// <returns>Precision that  was drawn last, Precision.MaxValue is object precision has not been computed or object is invisible</returns>
        public PrecisionRange GetLastDrawnPrecision()
        {
            // The hidden index, or no level recorded yet, both report MaxRange.
            if (_lastDrawnDetailsLevel is null || _lastDrawnDetailsLevel.Value >= _graphicDetailLevelThresholds.Length)
            {
                return PrecisionRange.MaxRange;
            }

            return _graphicDetailLevelThresholds[_lastDrawnDetailsLevel.Value];
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Thresholds must be sorted by PrecisionRangeComparer for the binary search to work.
        /// </summary>
        private static int GetDetailLevelForPrecision(PrecisionRange level, ImmutableArray<PrecisionRange> graphicDetailLevelThresholds)
        {
            var index = graphicDetailLevelThresholds.BinarySearch(level, PrecisionRangeComparer.Instance);
            //check if not matching
            if (index < 0)
            {
                // On a miss, the complement gives the insertion point, meaning the first threshold
                // greater than the level, or Length when the level is beyond every threshold.
                index = ~index;
            }

            return index;
        }
        #endregion
    }
}
