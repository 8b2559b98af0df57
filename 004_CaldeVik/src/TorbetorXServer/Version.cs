namespace CaldeVik.TorbetorXServer
{
    /// <summary>
    /// One version installed on a server, as listed by CDialogRemoveInstalledVersions. Selected
    /// marks it for removal.
    /// </summary>
    public class Version
    {
        public Version(string _Name_s, VersionStatus _Status_e)
        {
            Name = _Name_s;
            Status = _Status_e;
            Selected = false;
        }

        public string Name { get; private set; }
        public bool Selected { get; set; }
        public VersionStatus Status { get; set; }

        /// <summary>
        /// The remove log writes versions with plain concatenation, so they print as their name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
