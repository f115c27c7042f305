using System;

namespace CSPro.Util
{
    public class Versioning
    {
        /// <summary>
        /// Returns the version as it should normally be displayed
        /// </summary>
        public static string Version(){
            // A fixed literal: nothing here reads assembly metadata, so edit this string directly.
            return "7.2";
        }
   }
}
