// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a jig dragging a new entity, answered from the user's answers.
using System;
using System.Linq;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// Each drag shows its prompt and takes the user's next answer: a point (CadPoint3D) or a
    /// number (angle in radians or distance) is dragged to, passed to the sampler with the entity,
    /// and ends the drag normally; a text naming one of the prompt's keywords, by its key or its
    /// name, ends it with that keyword; an empty text (Enter) on a point drag that accepts a null
    /// response ends it with no point (Exit); anything else, or no answer, cancels it.
    /// </summary>
    internal sealed class HostJig<T> : IJig<T> where T : CadDbEntityBase
    {
        private readonly InputManager _inputManager;
        private readonly T _entity;
        private CadDatabaseId? _databaseId;
        private bool _disposed;

        internal HostJig(InputManager inputManager)
        {
            _inputManager = inputManager;
            _entity = (T)Activator.CreateInstance(typeof(T), new JigContext())!;
        }

        public DragResult AcquireAngle(out double angleInRadians, CadPoint3D basePoint, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, Action<T, double> sampler)
            => Drag(prompt, (double value) => sampler(_entity, value), out angleInRadians);

        public DragResult AcquireDistance(out double distance, CadPoint3D basePoint, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, Action<T, double> sampler)
            => Drag(prompt, (double value) => sampler(_entity, value), out distance);

        public DragResult AcquirePoint(out CadPoint3D point, out MonitorData monitorData, CadDocumentCookie documentCookie, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, Action<T, CadPoint3D, MonitorData> sampler)
        {
            ArgumentNullException.ThrowIfNull(documentCookie);
            _databaseId = documentCookie.DatabaseId;
            var data = monitorData = new MonitorData(Array.Empty<ObjectId>());
            return Drag(prompt, (CadPoint3D value) => sampler(_entity, value, data), out point, inputControls.HasFlag(UserInputControls.NullResponseAccepted));
        }

        public DragResult AcquirePoint(out CadPoint3D point, out MonitorData monitorData, CadDocumentCookie documentCookie, CadPoint3D basePoint, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, Action<T, CadPoint3D, MonitorData> sampler)
            => AcquirePoint(out point, out monitorData, documentCookie, prompt, cursorType, inputControls, sampler);

        /// <summary>
        /// Adds the dragged entity to the model space of the drawing it was last dragged in.
        /// </summary>
        public ObjectId Append()
        {
            ObjectDisposedException.ThrowIf(_disposed, this);
            var database = CadDatabase.Of(_databaseId ?? throw new InvalidOperationException("The entity was not dragged in a drawing."));
            var modelSpace = database.Get<DbBlockTableRecord>(database.Get<DbBlockTable>(database.BlockTableId).SpaceRecordId());
            modelSpace.AppendEntity(_entity);
            _entity.OpenNew(modelSpace.Application);
            return _entity.ObjectId;
        }

        public void Dispose() => _disposed = true;

        private DragResult Drag<TValue>(DragPrompt prompt, Action<TValue> sampler, out TValue value, bool nullResponseAccepted = false)
        {
            ArgumentNullException.ThrowIfNull(prompt);
            ObjectDisposedException.ThrowIf(_disposed, this);
            value = default!;
            if (!_inputManager.TryTakeAnswer(prompt.Message, out var answer))
            {
                return new DragResult(DragStatus.Cancel);
            }

            if (answer is TValue typed)
            {
                // The dragged entity, in no database yet, is open for write while it is sampled.
                _entity.OpenNew(null);
                try
                {
                    sampler(typed);
                }
                finally
                {
                    _entity.Close();
                }

                value = typed;
                return new DragResult(DragStatus.Normal);
            }

            if (answer is string { Length: 0 } && nullResponseAccepted)
            {
                return new DragResult(DragStatus.Exit);
            }

            if (answer is string text)
            {
                var keyword = prompt.PromptKeywords.FirstOrDefault(k =>
                    string.Equals(k.Name, text, StringComparison.OrdinalIgnoreCase) || (text.Length == 1 && char.ToUpperInvariant(k.Key) == char.ToUpperInvariant(text[0])));
                if (keyword is not null || prompt.Keywords.Contains(text, StringComparer.OrdinalIgnoreCase))
                {
                    return new DragResult(DragStatus.Keyword, keyword);
                }
            }

            return new DragResult(DragStatus.Cancel);
        }

        private sealed class JigContext : CadDbObjectBase.ICadContext;
    }
}
