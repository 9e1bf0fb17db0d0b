using System;
using System.Collections.Generic;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Reflection;
using Prisarix.Heating.Nets.Calc.HydraulicCalculationsTableServiceClasses;
using Prisarix.PipingDB.CalcData;

namespace Prisarix.PipingDB.HydralicTable.HelpClasses
{
	/// <summary>
	/// Вспомогательный класс для сериализации информации для сервиса таблицы гидравлического расчета.
	/// </summary>
	[Serializable]
	internal sealed class HydralicCalculationTableServiceInfo
	{
		/// <summary>
		/// Таблица (отображение) отступа оси трубы для цельнотянутых труб.
		/// </summary>
		[Serialize]
		public Dictionary<double, DiameterInfoList> SteelWaterAndGas95Tubes { get; set; }

		/// <summary>
		/// Таблица (отображение) отступа оси трубы для электросварных труб.
		/// </summary>
		[Serialize]
		public Dictionary<double, DiameterInfoList> SteelElectroWelded95Tubes { get; set; }
		
		/// <summary>
		/// Таблица (отображение) отступа оси трубы для цельнотянутых труб.
		/// </summary>
		[Serialize]
		public Dictionary<double, DiameterInfoList> SteelWaterAndGas130Tubes { get; set; }

		/// <summary>
		/// Таблица (отображение) отступа оси трубы для электросварных труб.
		/// </summary>
		[Serialize]
		public Dictionary<double, DiameterInfoList> SteelElectroWelded130Tubes { get; set; }
		
		/// <summary>
		/// Таблица (отображение) отступа оси трубы для композитных труб.
		/// </summary>
		[Serialize]
		public Dictionary<double, DiameterInfoList> MetalPolymerTubes { get; set; }
			
		/// <summary>
		/// Таблица (отображение) отступа оси трубы для медных трубок.
		/// </summary>
		[Serialize]
		public Dictionary<double, DiameterInfoList> CooperTubes { get; set; }
			
		/// <summary>
		/// Таблица для диаметра и потери на местное сопротивление (трение).
		/// </summary>
		[Serialize]
		public SortedDictionary<double, double> PreassureLossLocalFriction { get; set; }

		/// <summary>
		/// Словарь соединения трубы "Тип трубы" (Стальная оцинкованная, Стальная неоцинкованная, Электросварная,
		/// Из нержавеющей стали, Чугунные, Асбестоцементные, Полимерные, Медные трубки, Минеральные, Железобетонные ) к тому
		/// материалу который учавствует в гидравлическом расчете
		/// </summary>  
		[Serialize]
		public Dictionary<WsPipeMaterial, MaterialLocalResistanceCoefficientsByDiameter> LocalResistanceCoefficients { get; set; }
	}
}
