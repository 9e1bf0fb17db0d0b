/*
 * Reports memory figures for out-of-memory errors: CreateAdditionalInformationAsync asks
 * IsOutOfMemory to scan the exception chain, and only on a match reads the current process and GC
 * to build four fields, formatted with the invariant culture.
 */
using System.Diagnostics;
using System.Globalization;

using Eldeza.Infrastructure.Model.Exceptions;

using Prisarix.Common.Guard;

namespace Eldeza.Diagnostics;

/// <summary>
/// For an <see cref="OutOfMemoryException" /> (also when it is the inner exception), gathers the
/// process's memory use; other errors get no fields.
/// </summary>
public sealed class OutOfMemoryInformationCreator : IAdditionalInformationCreator
{
    public Task<AdditionalInformation> CreateAdditionalInformationAsync(Exception exception)
    {
        ThrowIf.Argument.IsNull(exception);

        if (!IsOutOfMemory(exception))
        {
            // A non-matching error gets a completed task with an empty field array, not null.
            return Task.FromResult(new AdditionalInformation(false, Array.Empty<InformationField>()));
        }

        using var process = Process.GetCurrentProcess();
        // Memory values are byte counts; GetTotalMemory(false) forces no collection, so
        // uncollected garbage counts toward ManagedHeap.
        var fields = new[]
        {
            new InformationField("WorkingSet", process.WorkingSet64.ToString(CultureInfo.InvariantCulture)),
            new InformationField("PrivateMemory", process.PrivateMemorySize64.ToString(CultureInfo.InvariantCulture)),
            new InformationField("ManagedHeap", GC.GetTotalMemory(false).ToString(CultureInfo.InvariantCulture)),
            new InformationField("Is64BitProcess", Environment.Is64BitProcess.ToString(CultureInfo.InvariantCulture))
        };
        return Task.FromResult(new AdditionalInformation(false, fields));
    }

    private static bool IsOutOfMemory(Exception exception)
    {
        // Follows InnerException until null; an InvalidOperationException wrapping an
        // OutOfMemoryException yields true.
        for (Exception? current = exception; current is not null; current = current.InnerException)
        {
            if (current is OutOfMemoryException)
            {
                return true;
            }
        }
        return false;
    }
}
