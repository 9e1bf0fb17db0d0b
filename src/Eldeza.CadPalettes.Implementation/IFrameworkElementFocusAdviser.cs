namespace Eldeza.CadPalettes.Implementation;

/// <summary>
/// Follows an element's keyboard focus; disposing it stops following.
/// </summary>
internal interface IFrameworkElementFocusAdviser : IDisposable
{
}
