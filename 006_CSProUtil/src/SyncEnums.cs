/*
 * Defines enumerations for a sync direction and a sync server kind.
 */
namespace CSPro.Util
{
    public enum SyncDirection
    {
        /// <summary>
        /// BOTH's value equals the bitwise OR of PUT and GET: 1 | 2 = 3.
        /// </summary>
        PUT = 1, GET=2, BOTH=3
    };

    public enum SyncServerType
    {
        /// <summary>
        /// These members take the default values 0, 1 and 2 in order.
        /// </summary>
        CSWeb, Dropbox, FTP
    }
}
