using System;
using Eldeza.CadAutomaticTraceRouting.Commands.Resources;
using Eldeza.CadCommands;

namespace Eldeza.CadAutomaticTraceRouting.Commands;

/// <summary>
/// Provides the name of the automatic trace routing command. Written beside
/// <see cref="AutomaticallyRouteTraceCadCommand"/>, which names it.
/// </summary>
public sealed class AutomaticallyRouteTraceCommandDescriptionProvider : ICommandDescriptionProvider
{
    /// <inheritdoc />
    public String Description => Strings.RouteTraceAutomatically;
}
