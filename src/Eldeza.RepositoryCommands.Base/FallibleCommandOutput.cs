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

    /// <summary>
    /// A succeeded answer carrying the command's output (Eldeza.IfcMapping.CommandHandlers's profile handler).
    /// </summary>
    public static IFallibleCommandOutput<TOutput> Success<TOutput>(TOutput data)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(data);

        return new FallibleCommandOutput<TOutput>(true, data, Array.Empty<string>());
    }

    /// <summary>
    /// A succeeded answer carrying the command's output and the warnings met on the way (Eldeza.Editor.Basic.Reactors's restore handler, Eldeza.Ventilation.CommandHandlers's
    /// graphic cutting, whose output is empty).
    /// </summary>
    public static IFallibleCommandOutput<TOutput> Success<TOutput>(TOutput data, IReadOnlyList<string> warnings)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(warnings);

        return new FallibleCommandOutput<TOutput>(true, data, warnings);
    }

    /// <summary>
    /// A failed answer of a command whose output is <typeparamref name="TOutput"/>.
    /// </summary>
    public static IFallibleCommandOutput<TOutput> Fail<TOutput>(string error)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(error);

        return new FallibleCommandOutput<TOutput>(false, default, new[] { error });
    }

    /// <summary>
    /// A failed answer carrying every error met (Eldeza.Editor.Basic.Reactors's leader templates query: the instance messages and its own).
    /// </summary>
    public static IFallibleCommandOutput<TOutput> Fail<TOutput>(IReadOnlyList<string> errors)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(errors);

        return new FallibleCommandOutput<TOutput>(false, default, errors);
    }
}
