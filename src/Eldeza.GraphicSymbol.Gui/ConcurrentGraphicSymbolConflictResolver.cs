/*
 * Brings a graphic symbol into the project's model folder before it is used. A symbol already
 * there is returned as it is. Otherwise its file and its metadata folder are copied, and a new
 * record with a cloned image is added to the metadata cache. If a file with the same name already
 * exists, a modal dialog lets the user keep the existing file, replace it, or keep both under a
 * numbered name. Copy failures are retried for as long as the user agrees, and null means the user
 * gave up.
 */
using System;
using System.Drawing;
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.GraphicSymbol.Gui.FileConflictWindow;
using Eldeza.GraphicSymbol.Gui.Resources;
using Eldeza.Notification;

namespace Eldeza.GraphicSymbol.Gui
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGraphicSymbolConflictResolver : IConcurrentGraphicSymbolConflictResolver
    {
        private readonly IGraphicSymbolFolderProvider _folderProvider;
        private readonly IConcurrentGraphicSymbolDataInMemoryCache _graphicSymbolMetaDataCache;
        private readonly IModalWindowService _windowService;
        private readonly IConcurrentEventPublisher _eventPublisher;

        public ConcurrentGraphicSymbolConflictResolver(
            IGraphicSymbolFolderProvider folderProvider,
            IConcurrentGraphicSymbolDataInMemoryCache graphicSymbolMetaDataCache,
            IModalWindowService windowService,
            IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(folderProvider, nameof(folderProvider));
            Guard.ThrowIf.Argument.IsNull(windowService, nameof(windowService));
            Guard.ThrowIf.Argument.IsNull(graphicSymbolMetaDataCache, nameof(graphicSymbolMetaDataCache));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

            _folderProvider = folderProvider;
            _graphicSymbolMetaDataCache = graphicSymbolMetaDataCache;
            _windowService = windowService;
            _eventPublisher = eventPublisher;
        }

        public GraphicSymbolData? SaveGraphicSymbolData(GraphicSymbolData data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // The only way out besides a result is the user declining the retry dialog. A
            // CannotCloneGraphicSymbolException thrown by Copy restarts the whole MoveIfNeed,
            // conflict check included. Other exceptions propagate.
            while (true)
            {
                try
                {
                    return MoveIfNeed(data);
                }
                catch (CannotCloneGraphicSymbolException)
                {
                    var window = new RetryCopyFileDialog();
                    bool retry = _windowService.ShowDialogOnOwner(window) == true;
                    if (!retry)
                    {
                        return null;
                    }
                }
            }
        }

        private GraphicSymbolData? MoveIfNeed(GraphicSymbolData data)
        {
            string oldPath = data.Path.Path;

            if (_folderProvider.IsModelGraphicSymbol(oldPath)) //Graphic symbol already in model folder
            {
                return data;
            }

            // Only the file name is kept, so symbols from different source folders with the same
            // name collide here and go through the conflict dialog.
            string newPath = Path.Combine(_folderProvider.ModelFolder, Path.GetFileName(oldPath));

            if (!Directory.Exists(_folderProvider.ModelFolder)) //Model folder doesn't exits yet
            {
                Directory.CreateDirectory(_folderProvider.ModelFolder);
            }

            if (!File.Exists(newPath)) //New path doesn't contain file with the target name
            {
                Copy(oldPath, newPath);

                //Clone image: DataProvider copies img from file and will keep handle to the data.dwg.
                //In this case GraphicSymbolConflictWindow can't delete data.dwg because of keeping the handle.
                var newGs = new GraphicSymbolData(data.Name, data.Hierarchy, Path.GetFileName(newPath),
                    (Bitmap?)data.Image?.Clone());
                // The record stores the file name only, and AddOrUpdate makes the copy visible to
                // the cache and to anything reacting to its changes.
                _graphicSymbolMetaDataCache.AddOrUpdate(newGs);
                return newGs;
            }
            else //New path contains file with the target name
            {
                // GraphicSymbolData.Empty marks a target file missing from the cache. The
                // DoNotReplace branch tests it by reference, not by value.
                var oldGs = _graphicSymbolMetaDataCache.TryGetGraphicSymbolByPath(newPath, out var result)
                    ? result
                    : GraphicSymbolData.Empty;
                var viewModel = new FileConflictWindowViewModel(data, oldGs, _folderProvider.ModelFolder);
                var window = new Gui.FileConflictWindow.FileConflictWindow(viewModel);
                var isWindowClosedWithOk = _windowService.ShowDialogOnOwner(window);
                // When the dialog is cancelled, nothing is copied and null tells the caller the
                // user gave up. DoNotReplace keeps the existing target file and returns its cached
                // record unchanged; only a target missing from the cache gets a new record.
                if (isWindowClosedWithOk == true)
                {
                    switch (viewModel.Result)
                    {
                        case FileConflictResult.DoNotReplace:
                        {
                            if (!ReferenceEquals(oldGs, GraphicSymbolData.Empty))
                            {
                                return oldGs;
                            }

                            // Breaking out skips copying, so the record created below points at
                            // the existing target file.
                            break;
                        }
                        case FileConflictResult.Replace:
                        {
                            Copy(oldPath, newPath);
                            break;
                        }
                        case FileConflictResult.LeaveBoth:
                        {
                            // The source is copied under the first free numbered name, so the
                            // existing target is left untouched.
                            newPath = GetNewFileName(newPath);
                            Copy(oldPath, newPath);
                            break;
                        }
                        default:
                            // Any result value added to FileConflictResult must get a case here,
                            // or saving fails with this exception.
                            throw new ArgumentOutOfRangeException(nameof(viewModel.Result), viewModel.Result, null);
                    }
                }
                else
                {
                    return null;
                }

                //Clone image: DataProvider copies img from file and will keep handle to the data.dwg.
                //In this case GraphicSymbolConflictWindow can't delete data.dwg because of keeping the handle.
                var newGs = new GraphicSymbolData(data.Name, data.Hierarchy, Path.GetFileName(newPath),
                    (Bitmap?)data.Image?.Clone());
                _graphicSymbolMetaDataCache.AddOrUpdate(newGs);
                return newGs;
            }
        }

        private void Copy(string sourceFile, string destinationFile)
        {
            // If the existing target cannot be deleted, an information notification is published
            // and the method returns without copying or touching metadata. The caller still
            // creates its record.
            if (File.Exists(destinationFile))
            {
                try
                {
                    File.Delete(destinationFile);
                }
                catch (IOException)
                {
                    _eventPublisher.PublishNotification(
                        Strings.UnableToReplaceFile, NotificationLevel.Information);

                    return;
                }
            }

            try
            {
                var bytes = File.ReadAllBytes(sourceFile);
                File.WriteAllBytes(destinationFile, bytes);
            }
            catch (IOException ex)
            {
                // The IOException is wrapped in the type SaveGraphicSymbolData catches, which
                // turns a failed read or write into the retry dialog.
                throw new CannotCloneGraphicSymbolException(ex.Message, 
                    Prisarix.Collections.WriteProtected.Constant.List.ConstantList.Create(
                        sourceFile));
            }

            // Each symbol file has a metadata folder resolved by the folder provider. A source
            // without one skips the image copy entirely.
            var oldImageFolder = _folderProvider.GetMetadataFolder(sourceFile);
            var newImageFolder = _folderProvider.GetMetadataFolder(destinationFile);
            if (!Directory.Exists(oldImageFolder)) return; //It's possible image doesn't exist

            if (!Directory.Exists(newImageFolder))
            {
                Directory.CreateDirectory(newImageFolder);
            }

            foreach (string oldPath in Directory.GetFiles(oldImageFolder))
            {
                // Overwriting is allowed, so files left in the target metadata folder by an
                // earlier symbol are replaced rather than causing an exception.
                File.Copy(oldPath, Path.Combine(newImageFolder, Path.GetFileName(oldPath)), true);
            }
        }

        private static string GetNewFileName(string oldPath)
        {
            // For "Model/pump.dwg" this tries "pump(1).dwg", then "pump(2).dwg", and so on in the
            // same folder, returning the first name with no existing file. The DWG extension is
            // always used, whatever the old extension was.
            int i = 0;
            string directory = Path.GetDirectoryName(oldPath) ?? string.Empty;
            string fileName = Path.GetFileNameWithoutExtension(oldPath);
            string testTgtPath;
            do
            {
                i++;
                testTgtPath = Path.Combine(directory, $"{fileName}({i}){GraphicSymbolConstants.DwgExtension}");
            } while (File.Exists(testTgtPath));

            return testTgtPath;
        }
    }
}
