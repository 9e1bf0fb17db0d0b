namespace Eldeza.CadPlatform.Tasks;

/// <summary>
/// The result type of a CadTask that has no result: the non-generic builder runs the generic one
/// with this empty value.
/// </summary>
internal readonly struct CadTaskNoResult;