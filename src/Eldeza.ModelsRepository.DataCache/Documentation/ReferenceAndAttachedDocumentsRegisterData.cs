using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Register of reference and attached documents, built from grip groups, register content,
/// templates and a facade.
/// </summary>
public sealed class ReferenceAndAttachedDocumentsRegisterData
    : DocumentationRegisterData<IReferenceAndAttachedDocumentsRegister, ReferenceAndAttachedDocumentsRegisterTemplateEntries>,
      IReferenceAndAttachedDocumentsRegisterData
{
    /// <summary>
    /// Initializes new instance of the <see cref="ReferenceAndAttachedDocumentsRegisterData"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="content"/> is <see langword="null" />. <br/>
    /// <paramref name="templates"/> is <see langword="null" />. <br/>
    /// <paramref name="grips"/> is <see langword="null" />. <br/>
    /// <paramref name="facade"/> is <see langword="null" />.
    /// </exception>
    public ReferenceAndAttachedDocumentsRegisterData(
        IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
        IDataCacheEntry<DocumentationRegisterContent> content,
        IDataCacheEntry<ReferenceAndAttachedDocumentsRegisterTemplateEntries> templates,
        IReferenceAndAttachedDocumentsRegister facade)
        : base(grips, content, templates, facade)
    {
        // These checks run only after the base constructor has already received the arguments, so
        // the base receives possibly null grips and facade before they are rejected here.
        Guard.ThrowIf.Argument.IsNull(grips, nameof(grips));
        Guard.ThrowIf.Argument.IsNull(facade, nameof(facade));
    }
}
