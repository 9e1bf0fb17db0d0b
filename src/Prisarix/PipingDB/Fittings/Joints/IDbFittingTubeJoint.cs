namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// Источник элементов сборки
    /// </summary>
    public interface IDbFittingTubeJoint : IDbTubeJoint
	{
		/// <summary>
		/// Угол наклона первой ветви
		/// </summary>
		double FirstBranchAngle { get; set; }

		/// <summary>
		/// Угол наклона второй ветви
		/// </summary>
		double SecondBranchAngle { get; set; }

		/// <summary>
		/// Угол наклона третьей ветви
		/// </summary>
		double ThirdBranchAngle { get; set; }
	}
}
