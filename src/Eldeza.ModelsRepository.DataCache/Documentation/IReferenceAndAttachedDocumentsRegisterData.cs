using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Data of a placed reference and attached documents register.
/// </summary>
public interface IReferenceAndAttachedDocumentsRegisterData : IDocumentationRegisterData<IReferenceAndAttachedDocumentsRegister, ReferenceAndAttachedDocumentsRegisterTemplateEntries>;
