/*
 * Bundles the CAD services taken from one initialized CAD environment, together with a wrapped
 * entity database provider, copying each reference once at construction. As a ref struct it can be
 * held only on the stack and cannot be stored in class fields or captured by lambdas or async
 * methods.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.CadPlatform.Services;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities;

public readonly ref struct CadController
{
  public CadController(CadEnvironment cadEnvironment, IEntityDatabaseProvider entityDatabaseProvider)
  {
    // The environment is a struct, so a null check cannot apply. Its IsInitialized flag rejects a
    // default instance before any of its services are read.
    Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
    Guard.ThrowIf.Argument.IsNull(entityDatabaseProvider, nameof(entityDatabaseProvider));

    McTableSnapshots = cadEnvironment.McTableSnapshots;
    OpenCadObjectService = cadEnvironment.OpenCadObjectService;
    DocManager = cadEnvironment.DocManager;
    PartsManipulator = cadEnvironment.Mc3DPartsManipulator;
    // Every other member is taken straight from the environment, but this one wraps the given
    // provider in a new EntityDatabaseProvider.
    EntityDatabaseProvider = new EntityDatabaseProvider(entityDatabaseProvider);
    DatabaseProvider = cadEnvironment.CadDatabaseProvider;
  }

  public McTableSnapshots McTableSnapshots { get; }
  public OpenCadObjectService OpenCadObjectService { get; }
  public DocManager DocManager { get; }
  public Mc3DPartsManipulator PartsManipulator { get; }
  public EntityDatabaseProvider EntityDatabaseProvider { get; }
  public CadDatabaseProvider DatabaseProvider { get; }
}
