namespace Eldeza.Mesh.Resources {
    using System;
    using System.Collections.Generic;
    using Prisarix.Common.StringFormatUtils;

    /// <summary>
    ///   The mesh texts.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {

        private static global::System.Resources.ResourceManager? resourceMan;

        internal Strings() {
        }

        /// <summary>
        ///   The cached ResourceManager of this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Eldeza.Mesh.Resources.Strings", typeof(Strings).Assembly);

        /// <summary>
        ///   Culture of the lookups; null for the current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo? Culture { get; set; }

        /// <summary>
        ///   A mesh's text: Mesh: {facesCount} faces, {verticesCount} vertices.
        /// </summary>
        public static string MeshValue(object facesCount, object verticesCount) {
            Guard.ThrowIf.Argument.IsNull(facesCount);
            Guard.ThrowIf.Argument.IsNull(verticesCount);

            string raw = ResourceManager.GetString("MeshValue", Culture) ?? throw new NullReferenceException(
                    @"Resource string MeshValue is null");
            var argsMapping = new Dictionary<string, int>{
                ["facesCount"] = 0,
                ["verticesCount"] = 1,
            };

            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(raw, argsMapping), facesCount, verticesCount);
        }
    }
}
