using System;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

/// <summary>
/// Watches one file and reports its changes through the callbacks it was made with, until it is disposed.
/// </summary>
internal interface IFileWatcher : IDisposable
{
}
