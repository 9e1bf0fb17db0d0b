using System.Collections.Generic;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewEntities.Layers;

/// <summary>
/// Orders layer names for display.
/// </summary>
public interface IConcurrentLayerNamesSorter
{
    /// <summary>
    /// General overload; the ConstantList overload below avoids the costly conversion.
    /// </summary>
    IEnumerable<string> Sort(IEnumerable<string> layerNames);

    //Для оптимизации необходимо использовать этот метод,
    //в противном случае конвертация из IEnumerable ошазывается очень дорогой
    ConstantList<string> Sort(ConstantList<string> layerNames);
}
