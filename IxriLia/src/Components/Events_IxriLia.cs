/*
 * Carries update details from Authorization to NewVersionAvailable subscribers: an immutable
 * LastVersion holding the newer version, its description and the already-decoded download URL.
 */
using System;

namespace IxriLia.Components
{
    public class NewVersionEventArgs : EventArgs
    {
        public readonly LastVersion VersionInfo;

        public NewVersionEventArgs(LastVersion Version)
        {
            VersionInfo = Version;
        }
    }

    public class LastVersion
    {
        public Version Version { get; }

        public string Description { get; }

        public string Url { get; }

        public LastVersion(Version Version, string Description, string Url)
        {
            this.Version = Version;
            this.Description = Description;
            this.Url = Url;
        }
    }
}
