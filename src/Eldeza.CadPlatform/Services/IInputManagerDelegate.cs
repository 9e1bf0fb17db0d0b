/*
 * Input prompts routed through a Prisarix InputManager that is passed into every call, so an
 * implementation need not hold one. Most methods return a bool with the value in an out parameter;
 * TryGetKeyWord returns a KeyWordStatus instead, and Print returns nothing.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadPlatform.Services
{
    [PublicAPI]
    public interface IInputManagerDelegate
    {
        bool TryGetPoint(
            Prisarix.CadInterop.Services.InputManager inputManager,
            CadDocumentCookie documentCookie,
            double scale,
            Position3D startPoint,
            string prompt,
            out Position3D point,
            out MonitorData resultMonitorData);

        /// <summary>
        /// Same as the overload above without a startPoint; both output the point and its
        /// MonitorData.
        /// </summary>
        bool TryGetPoint(
            Prisarix.CadInterop.Services.InputManager inputManager,
            CadDocumentCookie documentCookie,
            double scale,
            string prompt,
            out Position3D point,
            out MonitorData resultMonitorData);

        /// <summary>
        /// Scale and startPoint appear only in this angle overload; the one below takes just the
        /// prompt.
        /// </summary>
        bool TryGetAngle(
            Prisarix.CadInterop.Services.InputManager inputManager,
            double scale,
            Position3D startPoint,
            string prompt,
            out Angle angle);

        bool TryGetAngle(Prisarix.CadInterop.Services.InputManager inputManager, string prompt, out Angle angle);

        /// <summary>
        /// Keywords come in as one string, with TextInputOptions flags, and the chosen word is
        /// returned in keyWord.
        /// </summary>
        KeyWordStatus TryGetKeyWord(
            Prisarix.CadInterop.Services.InputManager inputManager,
            string prompt,
            string keyWords,
            TextInputOptions flags,
            out string keyWord);

        /// <summary>
        /// The only query that takes no prompt.
        /// </summary>
        bool TryGetText(
            Prisarix.CadInterop.Services.InputManager inputManager,
            out string text);

        bool TryGetDistance(
            Prisarix.CadInterop.Services.InputManager inputManager,
            double scale,
            Position3D startPoint,
            string prompt,
            out Distance distance);

        bool TryGetInt(
            Prisarix.CadInterop.Services.InputManager inputManager,
            string prompt,
            out int result);

        bool TryGetReal(
            Prisarix.CadInterop.Services.InputManager inputManager,
            string prompt,
            out double result);

        void Print(Prisarix.CadInterop.Services.InputManager inputManager, string @string);
    }
}
