/*
 * Describes the route-trace context menu entry with a fixed identifier, and takes its name and
 * icon from the shared route-trace string and image resources.
 */
using System;
using System.Drawing;

using Eldeza.CadCommands.Utils;
using Eldeza.CadManualTraceRouting.Commands.Resources;

namespace Eldeza.CadManualTraceRouting.Commands
{
    internal sealed class ManuallyRouteTraceContextMenuCommandDescriptor : SpaceViewCadCommandContextMenuCommandDescriptor
    {
        /// <inheritdoc />
        public override String Id => "RouteTraceContextMenuCommand";

        /// <inheritdoc />
        public override String Name { get; } = Strings.RouteTrace;

        /// <inheritdoc />
        public override Bitmap Icon { get; } = Images.RouteTrace;
    }
}
