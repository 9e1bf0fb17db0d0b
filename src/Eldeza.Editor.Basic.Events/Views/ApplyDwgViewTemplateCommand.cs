/*
 * Immutable request to apply a template to a DWG view. The target is a ViewId, while the template
 * is identified by a ProductId.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class ApplyDwgViewTemplateCommand : IRepositoryCommand<EmptyOutput>
    {
        /// <summary>
        /// Neither id is guarded; both are stored as passed.
        /// </summary>
        public ApplyDwgViewTemplateCommand(ViewId targetViewId, ProductId templateId)
        {
            TargetViewId = targetViewId;
            TemplateId = templateId;
        }

        public string Name => Strings.ApplyDwgViewTemplateCommand;

        public ViewId TargetViewId
        {
            get;
        }

        public ProductId TemplateId
        {
            get;
        }
    }
}
