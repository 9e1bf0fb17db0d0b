/*
 * Holds one diameter's flow, velocity and loss entries, ordered by flow whenever a whole list is
 * assigned.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Attributes;

namespace Prisarix.Heating.Nets.Calc.HydraulicCalculationsTableServiceClasses
{
  /// <summary>
  /// Лист с информацией о диаметрах.
  /// </summary>
  [Serializable]
  internal class DiameterInfoList
  {
    private List<DiameterInfo> _diameterInfos = new List<DiameterInfo>();

    [Serialize]
    public List<DiameterInfo> DiameterInfos
    {
      get { return _diameterInfos; }
      set
      {
        _diameterInfos = value;
      // Sorts the assigned list in place by ascending flow; items added later through the getter
      // stay unsorted.
      _diameterInfos.Sort();
      }
    }
  }
}
