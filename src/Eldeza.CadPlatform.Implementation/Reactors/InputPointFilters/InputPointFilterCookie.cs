/*
 * Enables the input-point filter for a scope. Create enables it only when it is disabled and
 * returns a cookie whose Dispose disables it again. If the filter is already enabled, Create
 * returns the default cookie, which holds no configurator. Its Dispose then does nothing, so an
 * outer enable survives.
 */
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;

internal readonly ref struct InputPointFilterCookie
{
	private InputPointFilterCookie(IConcurrentInputPointFilterConfigurator configurator)
	{
		_configurator = configurator;

		_configurator.EnableFilter();
	}

	public void Dispose()
	{
		_configurator?.DisableFilter();
	}

	public static InputPointFilterCookie Create(IConcurrentInputPointFilterConfigurator configurator)
	{
		ThrowIf.Argument.IsNull(configurator, nameof(configurator));

		if (!configurator.Enabled())
		{
			return new InputPointFilterCookie(configurator);
		}

		return default;
	}

	private readonly IConcurrentInputPointFilterConfigurator _configurator;
}
