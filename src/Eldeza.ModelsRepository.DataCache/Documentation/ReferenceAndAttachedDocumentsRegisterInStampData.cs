/*
 * Register data for reference and attached documents placed inside a stamp. It fixes the base
 * class to that register's stamp view and template entries, and it passes the supplied entries
 * straight to the base constructor.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed class ReferenceAndAttachedDocumentsRegisterInStampData
    : DocumentationRegisterInStampData<IReferenceAndAttachedDocumentsRegisterInStamp, ReferenceAndAttachedDocumentsRegisterTemplateEntries>,
      IReferenceAndAttachedDocumentsRegisterInStampData
{
    /// <summary>
    /// Initializes new instance of the <see cref="ReferenceAndAttachedDocumentsRegisterInStampData"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="entries"/> is <see langword="null" />.
    /// </exception>
    public ReferenceAndAttachedDocumentsRegisterInStampData(
        DocumentationRegisterInStampEntries<IReferenceAndAttachedDocumentsRegisterInStamp, ReferenceAndAttachedDocumentsRegisterTemplateEntries> entries)
        : base(entries)
    {
        // The base constructor receives the entries first, so this check runs only after
        // base(entries) has returned.
        Guard.ThrowIf.Argument.IsNull(entries, nameof(entries));
    }
}
