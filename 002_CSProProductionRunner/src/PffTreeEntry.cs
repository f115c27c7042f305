namespace CSProProductionRunner
{
    /// <summary>
    /// The Tag of each node of the tree: a group or a file, and for a temporary wildcard copy the
    /// file it was made from and the parameter put in.
    /// </summary>
    public class PffTreeEntry
    {
        public bool Group;
        public bool TemporaryPFF;
        public string OriginalPFFName;
        public string WildcardParameter;

        public PffTreeEntry(bool group)
        {
            Group = group;
        }
    }
}
