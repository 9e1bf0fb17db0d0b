/*
 * Decorates an ILeaderTemplateMatchingInfoProvider so both of its methods log their arguments at
 * debug level on entry, log their result and elapsed milliseconds on return, and log a warning
 * with any exception before rethrowing it. Each method follows the same sequence: build the
 * argument text, start a Stopwatch, call the wrapped provider, stop the watch, log, and return.
 * The wrapped provider is passed in already typed, so no casting happens.
 */
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.Interceptors;

using Prisarix.Common.Logging;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForLeaderTemplateMatchingInfoProvider :
    ILeaderTemplateMatchingInfoProvider
{
    private readonly ILeaderTemplateMatchingInfoProvider matchingInfoProvider;

    private readonly ILogger logger;

    internal CallLoggerForLeaderTemplateMatchingInfoProvider(
        ILeaderTemplateMatchingInfoProvider value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this.logger = logger;

        matchingInfoProvider = value;
    }

    /// <summary>
    /// Returns the wrapped provider's info object as is; its ToString supplies the logged return
    /// value.
    /// </summary>
    public LeaderTemplatesMatchingInfo CollectLeaderTemplatesMatchingInfo(
        IRepositoryReadConnection readAccess, PossibleOwnersOfNewLeader possibleOwnersOfNewLeader)
    {
        const string MethodName = "Eldeza.Editor.Basic.Reactors.Leaders." +
                                  "LeaderTemplateMatchingInfoProvider.CollectLeaderTemplatesMatchingInfo";

        var sb = new StringBuilder();
        sb.Append(
            $"Eldeza.ModelsRepository.Connection.IRepositoryReadConnection readAccess = {readAccess} ");
        // PossibleOwnersOfNewLeader is a record struct, so its compiler-generated ToString prints
        // its members, for example "PossibleOwnersOfNewLeader { View = v, ProductInstances = l }",
        // where v and l are the members' own ToString texts.
        sb.Append(
            $"Eldeza.Editor.Basic.Reactors.Leaders.PossibleOwnersOfNewLeader possibleOwnersOfNewLeader = {possibleOwnersOfNewLeader} ");

        logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var sw = Stopwatch.StartNew();
        try
        {
            var result =
                matchingInfoProvider.CollectLeaderTemplatesMatchingInfo(readAccess,
                    possibleOwnersOfNewLeader);

            sw.Stop();
            logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName, result, sw.ElapsedMilliseconds);

            return result;
        }
        catch (Exception e)
        {
            logger.Warning("{MethodName} throws {@Exception}", MethodName, e);

            throw;
        }
    }

    /// <summary>
    /// As in the handler wrappers, the out value is passed straight through and only the bool
    /// result is logged; the out info is not written to the log.
    /// </summary>
    public bool TryGetLeaderTemplateMatchingInfo(IRepositoryReadConnection readAccess,
        IReadOnlyProduct templateProduct, PossibleOwnersOfNewLeader possibleOwnersOfNewLeader,
        [MaybeNullWhen(false)] out LeaderTemplateMatchingInfo leaderTemplateMatchingInfoInstances)
    {
        const string MethodName = "Eldeza.Editor.Basic.Reactors.Leaders." +
                                  "LeaderTemplateMatchingInfoProvider.TryGetLeaderTemplateMatchingInfo";

        var sb = new StringBuilder();
        sb.Append(
            $"Eldeza.ModelsRepository.Connection.IRepositoryReadConnection readAccess = {readAccess} ");
        sb.Append(
            $"Eldeza.ModelsRepository.Products.IReadOnlyProduct templateProduct = {templateProduct} ");
        sb.Append(
            $"Eldeza.Editor.Basic.Reactors.Leaders.PossibleOwnersOfNewLeader possibleOwnersOfNewLeader = {possibleOwnersOfNewLeader} ");

        logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var sw = Stopwatch.StartNew();
        // Timing starts only after the three-argument text is built and logged, so string
        // formatting is excluded from the elapsed time.
        try
        {
            var result =
                matchingInfoProvider.TryGetLeaderTemplateMatchingInfo(readAccess,
                    templateProduct, possibleOwnersOfNewLeader,
                    out leaderTemplateMatchingInfoInstances);

            sw.Stop();
            logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName, result, sw.ElapsedMilliseconds);

            return result;
        }
        catch (Exception e)
        {
            // Rethrowing with a bare throw keeps the provider's stack trace intact.
            logger.Warning("{MethodName} throws {@Exception}", MethodName, e);

            throw;
        }
    }
}
