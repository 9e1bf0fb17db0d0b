/*
 * Opens an existing report with the program the operating system associates with it. It returns
 * false when the file is missing or when starting the program throws.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ReportGenerator.Resources;
using System;
using System.Diagnostics;
using System.IO;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Реализует <see cref="IConcurrentReportOpener" />.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentReportOpener : IConcurrentReportOpener
{
    /// <inheritdoc />
    public bool TryOpenReport(string pathToReport)
    {
        Guard.ThrowIf.Argument.IsNull(pathToReport);

        if (!File.Exists(pathToReport))
            return false;

        try
        {
            using Process process = new Process();
            process.StartInfo.FileName = pathToReport;
            // Shell execution is needed to open a document path rather than run an executable.
            // True is returned whenever Start throws nothing, whatever Start itself returns.
            process.StartInfo.UseShellExecute = true;

            process.Start();
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }
}
