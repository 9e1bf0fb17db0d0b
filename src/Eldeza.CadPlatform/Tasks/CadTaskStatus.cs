/*
 * Internal outcome of a CAD task: either finished successfully or failed.
 */
namespace Eldeza.CadPlatform.Tasks
{
    internal enum CadTaskStatus
    {
        SuccessfullyFinished,
        Failed
    }
}
