using Eldeza.IfcImport.Primitives;
using Eldeza.IfcImportTool.Xbim5;

namespace Eldeza.IfcImportTool.Tests;

/// <summary>
/// Runs the helper's entry point the way the plug-in starts the process (-f file -p pipe -c
/// command) while the plug-in's side of the pipe waits for its answer.
/// </summary>
internal static class HelperRun
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

    public static string TestFile(string name) => Path.Combine(AppContext.BaseDirectory, "TestFiles", name);

    /// <summary>
    /// Reads the answer as Eldeza.IfcImport.ExternalProcess's RunTaskAndReadData does: the server side listens, the helper
    /// connects and writes.
    /// </summary>
    public static async Task<IfcImportResult> RunAndReadAsync(string command, string fileName)
    {
        var pipeName = new PipeName(Guid.NewGuid().ToString("N"));
        var server = new ServerDataTransferThroughPipe();
        using var cancellation = new CancellationTokenSource(Timeout);

        Task<object?> answer = server.ReadDataAsync(pipeName, cancellation.Token);
        await AppMain.Main(new[] { "-f", fileName, "-p", pipeName.BaseName, "-c", command });

        return Assert.IsType<IfcImportResult>(await answer);
    }

    /// <summary>
    /// Sends data and reads the reply as Eldeza.IfcImport.ExternalProcess's RunTaskAndWriteData does: the write and the read
    /// are both started before the helper runs.
    /// </summary>
    public static async Task<IfcImportResult> RunWriteAndReadAsync(string command, string fileName, object data)
    {
        var pipeName = new PipeName(Guid.NewGuid().ToString("N"));
        var server = new ServerDataTransferThroughPipe();
        using var cancellation = new CancellationTokenSource(Timeout);

        Task<bool> write = server.WriteDataAsync(pipeName, data, cancellation.Token);
        Task<object?> answer = server.ReadDataAsync(pipeName, cancellation.Token);
        await AppMain.Main(new[] { "-f", fileName, "-p", pipeName.BaseName, "-c", command });

        Assert.True(await write);
        return Assert.IsType<IfcImportResult>(await answer);
    }
}
