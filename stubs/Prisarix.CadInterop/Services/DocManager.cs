// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's document manager.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// The open documents, the last opened one active.
    /// </summary>
    public sealed class DocManager
    {
        private readonly List<CadDocumentCookie> _documents = new();
        private readonly object _syncRoot = new();

        public IReadOnlyList<CadDocumentCookie> Documents
        {
            get
            {
                lock (_syncRoot)
                {
                    return _documents.ToList();
                }
            }
        }

        public CadDocumentCookie? ActiveDocument
        {
            get
            {
                lock (_syncRoot)
                {
                    return _documents.LastOrDefault();
                }
            }
        }

        public CadDocumentCookie Open(string name)
        {
            ArgumentNullException.ThrowIfNull(name);
            var document = new CadDocumentCookie(name, CadDatabaseId.New());
            lock (_syncRoot)
            {
                _documents.Add(document);
            }

            return document;
        }

        public bool Close(CadDocumentCookie document)
        {
            ArgumentNullException.ThrowIfNull(document);
            lock (_syncRoot)
            {
                return _documents.Remove(document);
            }
        }
    }
}
