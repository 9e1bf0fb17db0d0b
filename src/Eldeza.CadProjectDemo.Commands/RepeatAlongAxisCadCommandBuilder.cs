/*
 * Adds the repeat-along-axis entry to the CAD context menu when at least one selected object is a
 * SpaceRigidViewEntity for an instance of a visible product, the same test
 * RepeatAlongAxisCadCommand applies per object before it collects ids.
 */
using Eldeza.CadContextMenu.Attributes;

namespace Eldeza.CadProjectDemo.Commands
{
    using System.Collections.Generic;
    using System.Linq;

    using Eldeza.CadContextMenu.MenuCommandParameters;
    using Eldeza.CadContextMenu.Attributes;
    using Eldeza.CadViewDocuments;
    using Eldeza.CadContextMenu;
    using Eldeza.CadViewEntities;
    using Eldeza.CadViewDocuments.Resources;

    [MenuCommandBuilder]
    internal sealed class RepeatAlongAxisCadCommandBuilder :
        CommandBuilderForTopLevelObjectsOnly
    {
        public override string Name
        {
            get { return "RepeatAlongAxisCadCommandBuilder"; }
        }

        protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(
            SelectedCadObjectsCollection objects)
        {
            if (objects.CadDbObjects.Any(o => o is SpaceRigidViewEntity entity &&
                entity.IsEntityAnInstanceOfVisibleProduct(out _)))
            {
                // The id must equal the command name registered on RepeatAlongAxisCadCommand; the
                // remaining arguments are passed as null.
                yield return new MenuCommand("ELDEZA_REPEAT_ALONG_AXIS",
                    Strings.RepeatAlongAxis, null, (IMenuCommandParameters)null);
            }
        }
    }
}
