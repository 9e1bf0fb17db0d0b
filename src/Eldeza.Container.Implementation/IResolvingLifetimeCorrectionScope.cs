using System;

namespace Eldeza.Container.Implementation;

/// <summary>
/// While open, components are resolved in the lifetime it names; disposing it goes back to the
/// previous one.
/// </summary>
internal interface IResolvingLifetimeCorrectionScope : IDisposable;