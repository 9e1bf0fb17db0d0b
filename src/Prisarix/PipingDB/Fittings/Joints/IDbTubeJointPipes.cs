/*
 * Gives access to a joint's pipes and pipe branches, a way to create a given number of tubes, and
 * a typed lookup of child objects.
 */
using System.Collections.Generic;

using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB.Fittings.Joints
{
    public interface IDbTubeJointPipes
    {
        void CreateTubes(int count);

        IReadOnlyList<IDbPipe> Pipes { get; }

        IReadOnlyList<DbPipeBranch> DbPipeBranches { get; }
        List<T> GetChildren<T>() where T : class;
    }
}
