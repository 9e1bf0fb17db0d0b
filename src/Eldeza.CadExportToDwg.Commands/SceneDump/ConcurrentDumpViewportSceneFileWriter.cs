/*
 * Saves a scene and viewport to a .zip file chosen by the user. Write asks the path picker for a
 * save path, creates the file and lets the scene serializer fill it. On cancel it returns false
 * and touches no file. A failed serialization deletes the partly written file, then rethrows.
 */
using System.ComponentModel;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

[InstancePerMatchingLifetimeScope(typeof (IProjectLifetimeTag))]
[Localizable(false)]
internal sealed class ConcurrentDumpViewportSceneFileWriter : IConcurrentDumpViewportSceneFileWriter
{
    private const string FileDialogFilter = "Scene (*.zip)|*.zip";

    private readonly IConcurrentFilePathPicker _filePathPicker;

    private readonly IConcurrentSceneSerializer _sceneSerializer;

    public ConcurrentDumpViewportSceneFileWriter(IConcurrentFilePathPicker filePathPicker,
                                                 IConcurrentSceneSerializer sceneSerializer)
    {
        ThrowIf.Argument.IsNull(filePathPicker, nameof(filePathPicker));
        ThrowIf.Argument.IsNull(sceneSerializer, nameof(sceneSerializer));

        _filePathPicker = filePathPicker;
        _sceneSerializer = sceneSerializer;
    }

    public bool Write(Scene scene, SceneViewport viewport)
    {
        ThrowIf.Argument.IsNull(scene, nameof(scene));
        ThrowIf.Argument.IsNull(viewport, nameof(viewport));

        if (!_filePathPicker.TryGetSavePath(FileDialogFilter, out var filePath))
        {
            return false;
        }

        // File.Create overwrites an existing file. It sits outside the try, so a failure to create
        // the file is thrown without any cleanup.
        var destination = File.Create(filePath);
        try
        {
            // The using sits inside the try, so the stream is closed before the catch tries to
            // delete the file; an open handle could make that delete fail.
            using (destination)
            {
                _sceneSerializer.Serialize(scene, viewport, destination);
            }
        }
        catch
        {
            DeleteIncompleteFile(filePath);
            throw;
        }

        return true;
    }

    private static void DeleteIncompleteFile(string path)
    {
        try
        {
            File.Delete(path);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // нет смысла распространять дальше: файл уже поврежден/заблокирован
        }
    }
}
