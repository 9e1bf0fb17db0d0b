using System;
using System.Collections.Generic;
using Prisarix.Studio.Attributes;

namespace Prisarix.Heating.Nets.Calc.HydraulicCalculationsTableServiceClasses
{
  /// <summary>
  /// Коэффиценты местного сопротивления для материала для каждого из диаметров.
  /// </summary>
  [Serializable]
  internal class MaterialLocalResistanceCoefficientsByDiameter
  {
    public MaterialLocalResistanceCoefficientsByDiameter()
    {
      // The keys are diameters held as doubles, so a lookup matches only the exact same value.
      // Each diameter maps to a table of coefficients per connection type.
      Coefficients = new Dictionary<double, MaterialLocalResistanceCoefficients>();
    }

    /// <summary>
    /// Коэффиценты местного сопротивления для материала для каждого из диаметров.
    /// </summary>
    [Serialize]
    public Dictionary<double, MaterialLocalResistanceCoefficients> Coefficients { get; set; }
  }
}
