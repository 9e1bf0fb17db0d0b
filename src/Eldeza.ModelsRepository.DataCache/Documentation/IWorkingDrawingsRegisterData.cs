using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Data of a placed working drawings register.
/// </summary>
public interface IWorkingDrawingsRegisterData : IDocumentationRegisterData<IWorkingDrawingsRegister, WorkingDrawingsRegisterTemplateEntries>;
