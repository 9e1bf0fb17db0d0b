/*
 * Builds a display name for a product instance, adding its generated id when one exists.
 */
using Eldeza.ModelsRepository.DataProvider;




namespace Eldeza.ModelsRepository.BasicData;




public static class ProductInstanceIdExtensions
{
    public static String GetProductInstanceNameWithSequenceNumber(this ProductInstanceId productInstanceId, String productInstanceName)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceName, nameof(productInstanceName));

        var generatedId = productInstanceId.GeneratedId;
        // With no generated id the name is returned unchanged; for example, name Pump with
        // generated id 7 gives "Pump [7]".
        if(generatedId != null)
        {
            return $"{productInstanceName} [{generatedId}]";
        }
        return productInstanceName;
    }
}
