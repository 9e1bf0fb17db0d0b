/*
 * Additional osnap points provider with an empty body.
 */
namespace Eldeza.CadViewDocuments
{
    [AdditionalOsnapPointsProvider]
    internal sealed class TraceOsnapPointsProvider : IAdditionalOsnapPointsProvider
    {
    }
}
