// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's database reactor register.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.DatabaseReactors;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Attaches reactors to databases: the reactors attached to each database, until they are removed.
    /// </summary>
    public sealed class DatabaseReactorRegister
    {
        private readonly Dictionary<CadDatabaseId, List<IDatabaseReactor>> _reactors = new();

        /// <summary>Attaches a reactor to a database.</summary>
        public void AddReactor(CadDatabaseCookie database, IDatabaseReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(database);
            ArgumentNullException.ThrowIfNull(reactor);
            if (!_reactors.TryGetValue(database.Id, out var reactors))
            {
                _reactors.Add(database.Id, reactors = new List<IDatabaseReactor>());
            }

            reactors.Add(reactor);
        }

        /// <summary>Detaches a reactor from a database.</summary>
        public void RemoveReactor(CadDatabaseCookie database, IDatabaseReactor reactor)
        {
            ArgumentNullException.ThrowIfNull(database);
            if (_reactors.TryGetValue(database.Id, out var reactors))
            {
                reactors.Remove(reactor);
            }
        }
    }
}
