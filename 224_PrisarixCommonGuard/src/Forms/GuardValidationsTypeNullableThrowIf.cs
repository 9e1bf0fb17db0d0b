namespace Guard.Validations.Type.Nullable;

/// <summary>
/// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf"/>, под именем <c>Guard.Validations.Type.Nullable.ThrowIf</c>.
/// </summary>
public abstract class ThrowIf : global::Prisarix.Common.Guard.ThrowIf
{
    private ThrowIf()
    {
    }
}
