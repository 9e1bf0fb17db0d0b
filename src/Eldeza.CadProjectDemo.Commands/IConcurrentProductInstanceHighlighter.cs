/*
 * Highlights a set of product instances on the view of a project document command.
 */
using System.Collections.Generic;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands;

public interface IConcurrentProductInstanceHighlighter
{
    void HighlightProductInstancesOnView(
        CadEnvironment cadEnvironment,
        ProjectDocumentCommandParameters parameters,
        IEnumerable<ProductInstanceId> productInstanceIds);
}
