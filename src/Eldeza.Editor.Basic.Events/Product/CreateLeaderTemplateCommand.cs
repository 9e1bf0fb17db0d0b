/*
 * Creates a leader-template product under the given name and also records the leader type. That
 * type is the only data it adds beyond the name and the display name stored by
 * CreateProductCommandBase.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class CreateLeaderTemplateCommand : CreateProductCommandBase
    {
        public CreateLeaderTemplateCommand(string templateName,
            LeaderType leaderType
        ) : base(templateName, Strings.CreateLeaderTemplate) 
        {
            Guard.ThrowIf.Argument.IsNull(templateName);
            LeaderType = leaderType;
        }
        public LeaderType LeaderType { get; }
    }
}
