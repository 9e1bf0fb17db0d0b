/*
 * Two-valued enum that tells a read interface apart from a write interface.
 */
namespace Eldeza.ModelsRepository.DataProvider;

public enum DataIfaceType
{
    ReadIface,
    WriteIface
}
