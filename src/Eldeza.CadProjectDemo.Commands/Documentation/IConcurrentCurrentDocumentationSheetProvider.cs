/*
 * Tells whether the current document is a documentation sheet, and tries to get the current
 * documentation set id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

public interface IConcurrentCurrentDocumentationSheetProvider
{
    bool IsCurrentDocumentDocumentationSheet();

    bool TryGetCurrentDocumentationSetId(out ModelId setId);
}
