using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Contains the data associated with an instance's color
/// </summary>
public interface IColorByVelocityData
{
    /// <summary>
    /// The value of the instance's color
    /// </summary>
    Color Value { get; }
}
