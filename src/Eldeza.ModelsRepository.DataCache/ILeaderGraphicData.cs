/*
 * Typed leader graphic data exposing the leader facade and the optional entry for the bound
 * instance. A default member derives the bound instance transformation from that entry.
 */
using Prisarix.Common.ValueObjects.Common;

using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.DataCache
{
    public interface ILeaderGraphicData<out TLeader> : ILeaderGraphicData, IDrawableFamilyData<TLeader>
        where TLeader: class, ILeaderBase
    {
        TLeader Facade { get; }

        IDataCacheEntry<IBoundProductInstanceData> BoundInstanceData { get; }

        TransformationMatrix BoundInstanceTransformation
        {
            get
            {
                // When the entry is null or holds no data, the result falls back to the identity
                // matrix, so a leader without a bound instance gets no transformation.
                return BoundInstanceData?.GetData()?.GlobalTransformationMatrix 
                    ?? TransformationMatrix.Identity;
            }
        }
    }
}
