/*
 * Builds paths for view DWG files under the project directory, one subfolder per model of the
 * view.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectDwgFilePathCreator : IConcurrentProjectDwgFilePathCreator
{
    private readonly IProjectLocation _projectLocation;

    public ConcurrentProjectDwgFilePathCreator(IProjectLocation projectLocation)
    {
        Guard.ThrowIf.Argument.IsNull(projectLocation);
        _projectLocation = projectLocation;
    }

    public string GetDwgDocumentFilePath(ViewId viewId, string dwgFileName)
    {
        Guard.ThrowIf.Argument.IsNull(dwgFileName);

        // For example, project directory D, model id M and file "a.dwg" give D/Dwg/M/a.dwg.
        var dirPath = Path.Combine(_projectLocation.Directory, "Dwg", viewId.DataObjectId.ModelId.ToString());
        // Creates the folder if it is missing, so every path request also makes sure the directory
        // exists.
        Directory.CreateDirectory(dirPath);

        return Path.Combine(dirPath, dwgFileName);
    }
}
