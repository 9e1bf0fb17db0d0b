using System.Collections.Generic;

using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB
{
	/// <summary>
	/// Интерфейс сервиса подбора арматуры
	/// </summary>
	public interface IDbFixtureAutoSelector
	{
		/// <summary>
		/// Подбор арматуры по частичному совпадению DNm, Material
		/// </summary>
		/// <param name="fixture">текущий клапан. По частичному совпадению DNm, Material</param>
		/// <returns>потенциально подходящие клапана</returns>
		IEnumerable<DbFixture> SelectSuitableFixtures(DbFixture fixture);
		
		
		/// <summary>
		/// Поиск клапана для данной трубы
		/// </summary>
		/// <param name="fixture">клапан подбор которго необходимо осущетсвить</param>
		/// <param name="pipe">труба для которой будет подбираться клапан</param>
		/// <returns></returns>
		DbFixture SelectFixture(DbFixture fixture, DbPipe pipe);
	}
}
