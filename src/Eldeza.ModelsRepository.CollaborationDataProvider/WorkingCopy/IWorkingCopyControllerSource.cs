namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
    /// <summary>
    /// A data provider whose working copy another provider reads, when it is handed to it as a template.
    /// </summary>
    internal interface IWorkingCopyControllerSource
    {
        IWorkingCopyController WorkingCopyController { get; }
    }
}
