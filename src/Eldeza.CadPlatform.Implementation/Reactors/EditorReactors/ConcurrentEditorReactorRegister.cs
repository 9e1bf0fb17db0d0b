/*
 * Hooks the editor reactor into the application lifetime. On initialization it registers the
 * injected ICadEditorReactor with the extended environment's editor reactor registrator; on
 * deinitialization it unregisters that same stored instance.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Prisarix.CadInterop;

namespace Eldeza.CadPlatform.Implementation.Reactors.EditorReactors;

[ApplicationLifetimeReactor]
internal sealed class ConcurrentEditorReactorRegister : IConcurrentApplicationLifetimeReactor
{
    private readonly ICadEditorReactor _cadEditorReactor;

    public ConcurrentEditorReactorRegister(ICadEditorReactor cadEditorReactor)
    {
        Guard.ThrowIf.Argument.IsNull(cadEditorReactor, nameof(cadEditorReactor));
        _cadEditorReactor = cadEditorReactor;

    }

    public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
    {
        extendedCadEnvironment.EditorReactorRegistrator.Registrate(_cadEditorReactor);
    }

    public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
    {
        // The instance passed here is the one given to Registrate, held in the readonly field.
        extendedCadEnvironment.EditorReactorRegistrator.Unregistrate(_cadEditorReactor);
    }
}
