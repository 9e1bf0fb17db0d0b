using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Waits for what the program does asynchronously (a command's task the host runs on without waiting for it, a cache
/// its controller fills, a notification on its way): the read is made every 50 ms for 30 s at most.
/// </summary>
internal static class Poll
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Waits until the condition holds; fails the test when it does not within the timeout.
    /// </summary>
    public static async Task Until(Func<bool> condition) => Assert.True(await Whether(condition), "Timed out");

    /// <summary>
    /// Waits until the condition holds over collections the program fills on the thread that reads the repository's
    /// changes (here no UI thread orders the reads): a read that meets a change is made again.
    /// </summary>
    public static Task UntilRead(Func<bool> condition) => Until(() =>
    {
        try
        {
            return condition();
        }
        catch (InvalidOperationException)
        {
            return false;
        }
    });

    /// <summary>
    /// Waits until the condition holds, for the timeout at most: whether it held.
    /// </summary>
    public static async Task<bool> Whether(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed >= Timeout)
            {
                return false;
            }

            await Task.Delay(50);
        }

        return true;
    }

    /// <summary>
    /// Waits until the read gives a value, and gives it; fails the test when it does not within the timeout.
    /// </summary>
    public static async Task<T> Value<T>(Func<T?> read) where T : class
    {
        T? value = null;
        Assert.True(await Whether(() => (value = read()) is not null), "Timed out");
        return value!;
    }
}
