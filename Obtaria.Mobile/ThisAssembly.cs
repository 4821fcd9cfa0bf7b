/*
 * Exposes the build's source-control state and version parts as compile-time constants, grouped in
 * nested classes, so code can read them without any runtime lookup.
 */
using System.Diagnostics.CodeAnalysis;

class ThisAssembly {
    public class Git {
        public const bool IsDirty = false;
        /// <summary>
        /// Holds the value of IsDirty as text; both currently read false.
        /// </summary>
        public const string IsDirtyString = "false";
        public const string Branch = "release-4.6.0-sr3.1";
        public const string Commit = "6f0fabeba";
        public const string Sha = "6f0fabeba8a05d5633f307b31643d7c9ceb08592";
        public const string Commits = "487";
        public const string Tag = "release-4.6.0-sr3.1";
        public const string BaseTag = "release-4.6.0-sr3.1";
        public class BaseVersion {
            public const string Major = "4";
            public const string Minor = "6";
            public const string Patch = "0";
        }
        public class SemVer {
            public const string Major = "4";
            public const string Minor = "6";
            /// <summary>
            /// Matches Commits ("487"), while BaseVersion.Patch is "0", so the two Patch constants
            /// differ.
            /// </summary>
            public const string Patch = "487";
            /// <summary>
            /// Label and DashLabel are both empty strings.
            /// </summary>
            public const string Label = "";
            public const string DashLabel = "";
            public const string Source = "File";
        }
    }
}
