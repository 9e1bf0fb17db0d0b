namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// The controller of one declared dependency; the dependent block finds it by the dependency and
/// casts it to the plain or the taggable controller.
/// </summary>
internal interface IDependencyController
{
}
