// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a table entity of a drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// An in-memory table: it keeps the applied content and its pages' origins, and draws each row at
    /// its own height times the table's scale.
    /// </summary>
    public sealed class McTable : CadDbEntity, IMcTable
    {
        private readonly Dictionary<int, CadPoint3D> _pageOrigins = new();
        private double _scale = 1.0;

        public ObjectId ObjectId => Id;

        public McTableSnapshot? Content { get; set; }

        public IDisposable MakeOwnDocumentWorking() => new WorkingDocument();

        public void SetScale(double scale) => _scale = scale;

        /// <summary>
        /// How many times the table was laid out again.
        /// </summary>
        public int UpdateCount { get; private set; }

        public void Update() => UpdateCount++;

        public double GetDrawnRowHeight(int rowIndex)
        {
            var rows = Content?.Sections.SelectMany(section => section.Rows).ToArray() ?? Array.Empty<McTableRowSnapshot>();
            if (rowIndex < 0 || rowIndex >= rows.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(rowIndex), rowIndex, null);
            }

            return rows[rowIndex].Height * _scale;
        }

        public void SetPageOrigin(int pageIndex, CadPoint3D origin) => _pageOrigins[pageIndex] = origin;

        public CadPoint3D GetPageOrigin(int pageIndex) => _pageOrigins.TryGetValue(pageIndex, out var origin) ? origin : default;

        /// <summary>
        /// The stand-in has a single working document, so making one working changes nothing.
        /// </summary>
        private sealed class WorkingDocument : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
