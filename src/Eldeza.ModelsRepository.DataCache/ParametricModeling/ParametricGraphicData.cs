/*
 * Bundles a parametric graphic cache entry with its grip-group cache entries and a
 * string-to-string variable map, all three required to be non-null. InnerCacheEntries presents the
 * graphic entry and every grip entry as one sequence of object-typed cache entries. The type adds
 * no further logic of its own.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataCache.ParametricModeling
{
    public sealed class ParametricGraphicData : IParametricGraphicData
    {
        public ParametricGraphicData(
            IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
            IDataCacheEntry<IParametricGraphic> parametricGraphic,
            IReadOnlyDictionary<string, string> variables)
        {
            Guard.ThrowIf.Argument.IsNull(grips);
            Guard.ThrowIf.Argument.IsNull(parametricGraphic);
            Guard.ThrowIf.Argument.IsNull(variables);
            
            Grips = grips;
            ParametricGraphic = parametricGraphic;
            Variables = variables;
        }
        
        /// <summary>
        /// The sequence is built lazily on each read and puts the graphic entry first. For example,
        /// with two grip groups it yields the graphic entry and then both grip entries, three items
        /// in total.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Grips.Cast<IDataCacheEntry<object>>()
            .Prepend(ParametricGraphic);

        public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }

        public IDataCacheEntry<IParametricGraphic> ParametricGraphic { get; }
        
        /// <summary>
        /// Keys and values are both plain strings and are stored as given, with no parsing here.
        /// </summary>
        public IReadOnlyDictionary<string, string> Variables { get; }
    }
}
