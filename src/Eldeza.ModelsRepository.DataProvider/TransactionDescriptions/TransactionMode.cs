/*
 * Two transaction modes. Default is zero, so an unassigned field reads as Default.
 */
namespace Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

public enum TransactionMode
{
    Default,
    Overwrite
}
