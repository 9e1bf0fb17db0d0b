namespace Eldeza.RepositoryCommands.Base;

/// <summary>
/// Makes the answers of fallible repository commands.
/// </summary>
public static class FallibleCommandOutput
{
    public static IFallibleCommandOutput<EmptyOutput> Success()
    {
        return new FallibleCommandOutput<EmptyOutput>(true, new EmptyOutput(), Array.Empty<string>());
    }

    public static IFallibleCommandOutput<EmptyOutput> Fail(string error)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(error);

        return new FallibleCommandOutput<EmptyOutput>(false, default, new[] { error });
    }
}
