/*
 * Asks the user for a repository file through a standard open-file dialog. The dialog starts in
 * the given folder and is shown modally on its owner through the injected service, and the method
 * reports whether a file was chosen.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization
{
    /// <summary>
    /// Провайдер выбора файла репозитория.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class RepositoryFileSelector : IRepositoryFileSelector
    {
        public RepositoryFileSelector(IModalWindowService modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            
            _modalWindowService = modalWindowService;
        }

        /// <summary>
        /// Пытается получить имя файла репозитория.
        /// </summary>
        public bool TryGetRepositoryFile(string initialDirectory, [MaybeNullWhen(false)] out string repositoryFileName)
        {
            Guard.ThrowIf.Argument.IsNull(initialDirectory, nameof(initialDirectory));

            // The dialog is disposed when the method returns, after FileName has already been
            // read.
            using var dialog = new OpenFileDialog();
            dialog.Filter = RepositoryFilesFilter;
            dialog.InitialDirectory = initialDirectory;
            var result = _modalWindowService.ShowDialogOnOwner(dialog);
            // Any result other than true, including null, yields an empty name. In that case the
            // method returns false and the out value is an empty string, not null.
            repositoryFileName = (result ?? false) ? dialog.FileName : "";
            
            return !string.IsNullOrEmpty(repositoryFileName);
        }
        
        private readonly IModalWindowService _modalWindowService;
        
        /// <summary>
        /// The filter is a description, a bar, then a pattern, so only files ending in .repository
        /// are listed.
        /// </summary>
        private const string RepositoryFilesFilter = "Repository files (*.repository)|*.repository";
    }
}
