namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// Reads of a <see cref="IFallibleCommandOutput{TOutput}"/>.
/// </summary>
public static class FallibleCommandOutputExtensions
{
    /// <summary>
    /// True when the command succeeded and gave no errors or warnings.
    /// </summary>
    public static bool IsSuccessWithoutErrors<TOutput>(this IFallibleCommandOutput<TOutput> output)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(output);

        return output.TryGetData(out _, out var errors) && errors.Count == 0;
    }
}
