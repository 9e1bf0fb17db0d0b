/*
 * Runs a handler whose inner step always throws and checks that the base class turns the exception
 * into a failed VcsCommandResult. A server API refusal keeps its message unchanged; for a branch
 * name exception the expected message is localized text that begins with the quoted branch names.
 */
using System;
using Eldeza.Collaboration.Server.Shared;
using Eldeza.RepositoryCommands.VCS;
using Eldeza.RepositoryCommands.VCS.Handlers;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.RepositoryCommands.VCS.Handlers's VCS handler base: what the collaboration server refuses is answered as a failed result to show.
/// </summary>
public sealed class RepositoryCommandsVcsHandlersTests
{
    [Fact]
    public void A_server_refusal_and_branch_names_taken_on_the_server_are_answered_as_failed_results()
    {
        var refused = Handle(new ServerApiException("The project 'p' does not exist on the server"));
        var taken = Handle(new BranchNameException(new[] { "main", "dev" }));

        Assert.Equal((false, "The project 'p' does not exist on the server"), (refused.IsSuccessful, refused.ErrorMessage));
        Assert.False(taken.IsSuccessful);
        Assert.StartsWith("Ветки 'main', 'dev' с именем", taken.ErrorMessage);
    }

    private static VcsCommandResult Handle(Exception failure)
    {
        // TryHandle must still return true; the failure is reported only inside the result.
        Assert.True(new FailingHandler(failure).TryHandle(new PullCommand(), out var output));
        return output;
    }

    private sealed class FailingHandler(Exception failure) : ConcurrentVcsCommandHandlerBase<PullCommand>
    {
        /// <summary>
        /// Throws on every call, so each Handle call reaches the base class's exception handling.
        /// </summary>
        protected override bool TryHandleInternal(PullCommand input, out VcsCommandResult output) => throw failure;
    }
}
