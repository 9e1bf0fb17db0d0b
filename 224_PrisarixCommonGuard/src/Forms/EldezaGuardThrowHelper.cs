namespace Eldeza.Guard;

/// <summary>
/// То же, что <see cref="global::Prisarix.Common.Guard.ThrowHelper"/>, под именем
/// <c>Guard.ThrowHelper</c> для кода в пространствах имён Eldeza.
/// </summary>
public abstract class ThrowHelper : global::Prisarix.Common.Guard.ThrowHelper
{
    private ThrowHelper()
    {
    }
}
