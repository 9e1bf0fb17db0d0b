/*
 * Declares a contract that clears the value held in one data field of a given family.
 */
namespace Eldeza.ModelsRepository.Services;

using ModelsRepository.Families;
using ModelsRepository.DataProvider;

public interface IConcurrentClearPropertyInstanceValueService
{
    void ClearPropertyInstanceValue(
        IFamily family, 
        DataValueFieldId fieldId);
}
