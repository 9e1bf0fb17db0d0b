namespace Prisarix.WS.Model
{
	/// <summary>
	/// Константы для расчета
	/// </summary>
	public sealed class Constants
	{
		/// <summary>
		/// Погрешность проверки
		/// </summary>
		public const double Tolerance = 0.0001;

		/// <summary>
		/// Ускорение свободного падения
		/// </summary>
		public const double GravitationalAcceleration = 9.81;

		/// <summary>
		/// Темаператра горячей воды
		/// </summary>
		public const double HotWaterTemperature = 55;

		/// <summary>
		/// Плотность горячей воды
		/// </summary>
		public const double WaterDensity = 970; //970 при температуре горячей воды

		/// <summary>
		/// Удельная теплоемкость воды
		/// </summary>
		public const double WaterHeatCapacity = 4.19;

		/// <summary>
		/// Кинематическая вязкость воды
		/// </summary>
		public const double WaterViscosity = 0.0000013;

	}
}
