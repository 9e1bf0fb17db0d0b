using System;
using System.Collections.Generic;

namespace Eldeza.CadViewDocuments.Projection
{
    /// <summary>
    /// Собирает уникальные идентификаторы деталей, для которых нет результата сборки на этапе
    /// сбора данных для конвертации двумерных виталов в сущности автокада.
    /// </summary>
    internal sealed class CollectPartIdsForCadConversion : IParametricPartCacheMissStrategy
    {
        /// <summary>
        /// Each part is kept once, while every miss, duplicates included, is counted separately.
        /// </summary>
        private readonly HashSet<Guid> _uniquePartIds = new HashSet<Guid>();

        public IReadOnlyCollection<Guid> UniquePartIds => _uniquePartIds;

        public int CacheMissCount
        {
            get;
            private set;
        }

        /// <summary>
        /// The same part reported three times adds one id and raises the count by three.
        /// </summary>
        public void OnCacheMiss(Guid partId)
        {
            _uniquePartIds.Add(partId);
            CacheMissCount++;
        }
    }
}
