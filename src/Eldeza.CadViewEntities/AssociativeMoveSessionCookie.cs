/*
 * Brackets an associativity session with a disposable lifetime. The constructor opens the session
 * on the service for the selected object ids, and Dispose closes it through the provider's
 * open-object service, so a using block pairs each open with a close.
 */
using Eldeza.CadCommands;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Prisarix.CadInterop.Objects.Primitives;
using System;

namespace Eldeza.CadViewEntities;

public sealed class AssociativeMoveSessionCookie: IDisposable
{
  private readonly CadCommandEnvironmentProvider _provider;
  private readonly IAssociativityCadObjectService _associativityCadObjectService;
  public AssociativeMoveSessionCookie(
    CadCommandEnvironmentProvider provider,
    IAssociativityCadObjectService associativityCadObjectService,
    SelectedObjectIdsCollection selectionSetIds)
  {
    Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
    _provider = provider;
    _associativityCadObjectService = associativityCadObjectService;
    // A null service is allowed, and then nothing is opened or closed.
    _associativityCadObjectService?.OpenSession(selectionSetIds);
  }

  public void Dispose()
  {
    // The open-object service is read from the provider when Dispose runs, not when the object is
    // constructed.
    _associativityCadObjectService?.CloseSession(_provider.CadEnvironment.OpenCadObjectService);
  }
}
