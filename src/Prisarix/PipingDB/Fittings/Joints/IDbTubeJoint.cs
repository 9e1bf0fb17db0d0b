namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// Источник элементов сборки
    /// </summary>
    public interface IDbTubeJoint
    {
        /// <summary>
        /// Ветви компоновки
        /// </summary>
        IDbTubeJointPipes Branches { get; }
    }
}
