using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Node of the traces graph: a trace or a joint
    /// </summary>
    public interface ITracesGraphNode
    {
        /// <summary>
        /// Ids of the objects the node stands for
        /// </summary>
        IEnumerable<ProductInstanceId> LinkedObjects { get; }

        /// <summary>
        /// Number of the objects the node stands for
        /// </summary>
        int LinkedObjectCount { get; }
    }
}
