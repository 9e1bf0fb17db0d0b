/*
 * Bundles the extra clone sources and instance values that preprocessing gathers as two lazy
 * sequences, which providers merge by concatenation.
 */
using Eldeza.Functional;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources
{
    internal readonly record struct AdditionalCloneData(
        IEnumerable<AdditionalCloneSource> CloneSources,
        IEnumerable<AdditionalInstanceValues> InstanceValues)
    {
        /// <summary>
        /// Neutral element for Concat, returned by providers when nothing extra applies.
        /// </summary>
        public static AdditionalCloneData Empty()
        {
            return new(Enumerable.Empty<AdditionalCloneSource>(), Enumerable.Empty<AdditionalInstanceValues>());
        }

        /// <summary>
        /// Returns a new value and leaves both operands unchanged; Enumerable.Concat is deferred,
        /// so the input sequences are only read when the result is enumerated.
        /// </summary>
        public AdditionalCloneData Concat(AdditionalCloneData dataToConcat)
        {
            IEnumerable<AdditionalCloneSource> concatedSources = CloneSources.Concat(dataToConcat.CloneSources);
            IEnumerable<AdditionalInstanceValues> concatedInstanceValues = InstanceValues.Concat(dataToConcat.InstanceValues);

            return new(concatedSources, concatedInstanceValues);
        }

        public static AdditionalCloneData WithSources(IEnumerable<AdditionalCloneSource> cloneSources)
        {
            Guard.ThrowIf.Argument.IsNull(cloneSources, nameof(cloneSources));

            return new AdditionalCloneData(cloneSources, Enumerable.Empty<AdditionalInstanceValues>());
        }
    }
}
