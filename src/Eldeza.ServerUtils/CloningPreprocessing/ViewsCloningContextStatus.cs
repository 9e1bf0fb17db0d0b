namespace Eldeza.ServerUtils.CloningPreprocessing;

/// <summary>
/// The order of members goes from no usable views to one shared view.
/// </summary>
enum ViewsCloningContextStatus
{
	/// <summary>
	/// Необходимые виды для производства копирования не доступны.
	/// </summary>
	ViewsAreNotAvailable,

	/// <summary>
	/// Выбранные для производства копирования виды - разные.
	/// </summary>
	ViewsAreNotSame,

	/// <summary>
	/// Для производства копирования выбран один общий вид.
	/// </summary>
	ViewsAreSame
}
