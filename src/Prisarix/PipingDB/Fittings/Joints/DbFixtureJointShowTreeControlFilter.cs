using Prisarix.Kit.Reflection;
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.PipingDB.Fittings.Joints
{
	/// <summary>
	/// Фильтр вывода узла соединения.
	/// </summary>
	[ShowControlFilter]
	public sealed class DbFixtureJointShowTreeControlFilter : ShowTreeControlFilter
	{
		/// <summary>
		/// Конструктор класса.
		/// </summary>
		public DbFixtureJointShowTreeControlFilter() : base(typeof(DbFixtureJoint)) { }
	}
}
