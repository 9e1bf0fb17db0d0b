using System;
using Prisarix.Studio.Attributes;

namespace Prisarix.Heating.Nets.Calc.HydraulicCalculationsTableServiceClasses
{
  /// <summary>
  /// Информация о расходе, скорости и потерях напора для диаметра трубы.
  /// </summary>
  [Serializable]
  internal class DiameterInfo:IComparable<DiameterInfo>
  {
    #region Конструктор
    public DiameterInfo() {}

    /// <summary>
    /// Argument order is flow, velocity, loss; all three are doubles, so swapping two of them still
    /// compiles.
    /// </summary>
    public DiameterInfo(double coolantFlow, double velocity, double preasureLoss)
    {
      CoolandFlow = coolantFlow;
      Velocity = velocity;
      PreasureLoss = preasureLoss;
    }

    #endregion
    #region Свойства

    /// <summary>
    /// Расход (т/ч).
    /// </summary>
    [Serialize]
    public double CoolandFlow { get; set; }
    /// <summary>
    /// Скорость (м/сек).
    /// </summary>
    [Serialize]
    public double Velocity { get; set; }
    /// <summary>
    /// Потери напора (мм.в.ст./м).
    /// </summary>
    [Serialize]
    public double PreasureLoss { get; set; }

    #endregion

    #region Реализация IComparable<DiameterInfo>

    /// <summary>
    /// Instances order by flow alone, so two entries with equal flow but different velocity or loss
    /// compare as equal. A null argument throws here.
    /// </summary>
    public int CompareTo(DiameterInfo other)
    {
      return CoolandFlow.CompareTo(other.CoolandFlow);
    }

    #endregion
    }
}
