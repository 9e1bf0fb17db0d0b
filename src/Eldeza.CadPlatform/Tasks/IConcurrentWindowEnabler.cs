/*
 * SetEnabled takes a native window handle as nint and the enabled state to apply to it.
 */
namespace Eldeza.CadPlatform.Tasks;

public interface IConcurrentWindowEnabler
{
	void SetEnabled(nint hWnd, bool enabled);
}
