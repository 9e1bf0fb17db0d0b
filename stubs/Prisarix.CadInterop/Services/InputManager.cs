// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's prompt service, answered from a queue of user answers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Each prompt takes the next answer the user gave (Answer); an answer of another kind, or none,
    /// is a cancelled prompt. Prompts and printed text are kept in the transcript.
    /// </summary>
    public sealed class InputManager
    {
        private readonly ConcurrentQueue<object> _answers = new();
        private readonly ConcurrentQueue<string> _transcript = new();

        public IReadOnlyList<string> Transcript => _transcript.ToList();

        /// <summary>
        /// What the user types or picks next: a CadPoint3D, a double (angle in radians or distance),
        /// an int, or a string (keyword or text).
        /// </summary>
        public void Answer(object answer)
        {
            ArgumentNullException.ThrowIfNull(answer);
            _answers.Enqueue(answer);
        }

        public bool TryGetPoint(CadDocumentCookie documentCookie, CadPoint3D basePoint, string prompt, out CadPoint3D point, out MonitorData monitorData)
            => TryGetPoint(documentCookie, prompt, out point, out monitorData);

        public bool TryGetPoint(CadDocumentCookie documentCookie, string prompt, out CadPoint3D point, out MonitorData monitorData)
        {
            ArgumentNullException.ThrowIfNull(documentCookie);
            monitorData = new MonitorData(Array.Empty<ObjectId>());
            return TryTake(prompt, out point);
        }

        public bool TryGetAngle(CadPoint3D basePoint, string prompt, out double angleInRadians) => TryTake(prompt, out angleInRadians);

        public bool TryGetAngle(string prompt, out double angleInRadians) => TryTake(prompt, out angleInRadians);

        public bool TryGetDistance(CadPoint3D basePoint, string prompt, out double distance) => TryTake(prompt, out distance);

        public bool TryGetInt(string prompt, out int result) => TryTake(prompt, out result);

        public bool TryGetReal(string prompt, out double result) => TryTake(prompt, out result);

        public bool TryGetText(out string text)
        {
            if (TryTake(string.Empty, out string? answer))
            {
                text = answer!;
                return true;
            }

            text = string.Empty;
            return false;
        }

        /// <summary>
        /// The answer must be one of the space-separated keywords; a match in another case is
        /// accepted and reported as such.
        /// </summary>
        public KeyWordStatus TryGetKeyWord(string prompt, string keyWords, TextInputOptions options, out string keyWord)
        {
            ArgumentNullException.ThrowIfNull(keyWords);
            keyWord = string.Empty;
            if (!TryTake(prompt, out string? answer))
            {
                return KeyWordStatus.Cancel;
            }

            if (answer!.Length == 0)
            {
                return KeyWordStatus.StringEmpty;
            }

            var candidates = keyWords.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (candidates.Contains(answer, StringComparer.Ordinal))
            {
                keyWord = answer;
                return KeyWordStatus.Success;
            }

            var caseInsensitive = candidates.FirstOrDefault(c => string.Equals(c, answer, StringComparison.OrdinalIgnoreCase));
            if (caseInsensitive is not null)
            {
                keyWord = caseInsensitive;
                return KeyWordStatus.CaseInsensitiveSelectedPossibleInputFromList;
            }

            return KeyWordStatus.Cancel;
        }

        public void Print(string @string)
        {
            ArgumentNullException.ThrowIfNull(@string);
            _transcript.Enqueue(@string);
        }

        /// <summary>
        /// Shows the prompt and takes the user's next answer, whatever its kind (a jig's drag).
        /// </summary>
        internal bool TryTakeAnswer(string prompt, out object? answer)
        {
            ArgumentNullException.ThrowIfNull(prompt);
            _transcript.Enqueue(prompt);
            return _answers.TryDequeue(out answer);
        }

        private bool TryTake<T>(string prompt, out T value)
        {
            ArgumentNullException.ThrowIfNull(prompt);
            _transcript.Enqueue(prompt);
            if (_answers.TryDequeue(out var answer) && answer is T typed)
            {
                value = typed;
                return true;
            }

            value = default!;
            return false;
        }
    }
}
