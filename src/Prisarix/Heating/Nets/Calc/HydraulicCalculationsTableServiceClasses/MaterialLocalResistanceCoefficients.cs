using System;
using System.Collections.Generic;
using Prisarix.Studio.Attributes;

namespace Prisarix.Heating.Nets.Calc.HydraulicCalculationsTableServiceClasses
{
  /// <summary>
  /// Коэффиценты местного сопротивления для материала.
  /// </summary>
  [Serializable]
  internal class MaterialLocalResistanceCoefficients
  {
    public MaterialLocalResistanceCoefficients()
    {
      // A fresh dictionary is created so a newly created object can take entries before any data
      // is loaded. Each connection type can hold only one coefficient.
      Coefficients = new Dictionary<HtCalcTubeConnectionType, double>();
    }

    /// <summary>
    /// Коэффиценты местного сопротивления для каждого из типов соеденения труб (св, резьба, сварка внахлест, двойной шов...).
    /// </summary>
    [Serialize]
    public Dictionary<HtCalcTubeConnectionType, double> Coefficients { get; set; }
  }
}
