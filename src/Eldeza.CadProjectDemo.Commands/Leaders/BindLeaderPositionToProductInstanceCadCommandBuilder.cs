/*
 * Offers a context-menu command for binding a leader's position to a product instance. The command
 * is offered only when a single leader view representation can be taken from the selected objects,
 * the leader is not template-based, and it has no product instance bound yet.
 */
using System.Collections.Generic;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadViewDocuments.Leaders;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands.Leaders
{
    [MenuCommandBuilder]
    internal sealed class BindLeaderPositionToProductInstanceCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
    {
        public override string Name
        {
            get
            {
                // Built with nameof, so renaming the class also changes this builder's name.
                return nameof(BindLeaderPositionToProductInstanceCadCommandBuilder);
            }
        }

        /// <summary>
        /// Yields at most one command. When Support fails the sequence is empty and this builder
        /// adds nothing to the menu.
        /// </summary>
        protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects)
        {
            if (Support(objects))
            {
                yield return new MenuCommand(
                    "ELDEZA_BIND_LEADER_POSITION_TO_PRODUCT_INSTANCE",
                    Strings.BindLeaderPositionToProductInstance);
            }
        }

        private bool Support(SelectedCadObjectsCollection objects)
        {
            // If no single leader representation is found among the selected objects, the command
            // is not offered.
            if (!ViewRepresentationProvider.TryGetSingleViewRepresentation<ILeaderViewRepresentation>(
                objects.CadDbObjects,
                out ILeaderViewRepresentation leader))
            {
                return false;
            }

            // Both conditions must hold. A template-based leader, or one already bound to an
            // instance, gets no menu entry.
            return
                leader.IsNotLeaderByTemplate() &&
                leader.GetBoundProductInstanceId().IsInstanceNotBound();
        }
    }
}
