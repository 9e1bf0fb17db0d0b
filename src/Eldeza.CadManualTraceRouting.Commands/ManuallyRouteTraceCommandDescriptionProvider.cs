using System;

using Eldeza.CadCommands;
using Eldeza.CadManualTraceRouting.Commands.Resources;

namespace Eldeza.CadManualTraceRouting.Commands
{
    /// <summary>
    /// Provides names for the trace routing commands.
    /// </summary>
    public sealed class ManuallyRouteTraceCommandDescriptionProvider : ICommandDescriptionProvider
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ManuallyRouteTraceCommandDescriptionProvider"/> class.
        /// </summary>
        public ManuallyRouteTraceCommandDescriptionProvider()
        {
        }

        /// <inheritdoc />
        public String Description => Strings.RouteTrace;
    }
}
