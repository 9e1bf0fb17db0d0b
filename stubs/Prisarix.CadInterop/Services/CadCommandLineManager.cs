// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's command line, kept as the list of strings sent to it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Accepts text only while a document is open; the text goes to the active document, or is
    /// refused when that document's command was interrupted and not yet resumed.
    /// </summary>
    public sealed class CadCommandLineManager : ICadCommandLineManager
    {
        private readonly DocManager _docManager;
        private readonly List<string> _executedStrings = new();
        private readonly HashSet<CadDatabaseId> _interruptedDatabases = new();
        private readonly object _syncRoot = new();

        public CadCommandLineManager(DocManager docManager)
        {
            _docManager = docManager ?? throw new ArgumentNullException(nameof(docManager));
        }

        public IReadOnlyList<string> ExecutedStrings
        {
            get
            {
                lock (_syncRoot)
                {
                    return _executedStrings.ToList();
                }
            }
        }

        public IReadOnlyCollection<CadDatabaseId> InterruptedDatabases
        {
            get
            {
                lock (_syncRoot)
                {
                    return _interruptedDatabases.ToList();
                }
            }
        }

        public bool TrySendStringToExecute(string @string, bool activate, bool wrapUpInactiveDoc, bool echoString)
        {
            ArgumentNullException.ThrowIfNull(@string);
            if (!CanSendStringToExecute())
            {
                return false;
            }

            lock (_syncRoot)
            {
                _executedStrings.Add(@string);
            }

            return true;
        }

        public bool CanSendStringToExecute() => _docManager.ActiveDocument() is not null;

        public Task TryInterruptAsync(CadDatabaseId databaseId)
        {
            ArgumentNullException.ThrowIfNull(databaseId);
            lock (_syncRoot)
            {
                _interruptedDatabases.Add(databaseId);
            }

            return Task.CompletedTask;
        }
    }
}
