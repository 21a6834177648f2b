namespace Galdero.Util
{
    using System;

    /// <summary>
    /// Server side helper class to report a file error.
    /// </summary>
    public class FileHelper {

        // No constructor
        protected FileHelper() {
            }

        /// <summary>
        /// Common error function, given a reskey.
        /// </summary>
        /// <param name="reskey">String key (resource) with a display message.
        /// This function will never take the key string and display it directly--
        /// the key string is keyed into the RESOURCE and a display string pulled 
        /// from it.  If the value of the param is bad in some way, a default 
        /// error is assigned.</param>
        /// <returns>A new runtime error object; either with the reskey that 
        /// was passed in or a default one.</returns>
        public static Hash Err(string reskey) {
            Hash ret = new Hash();
            // A null or empty key is replaced by the unknown-error key, so the hash always names a
            // message.
            if (reskey == null || reskey.Length < 1) {
                reskey = "ts_filestatus_unknown_err";
            }
            // Assign
            ret.SafeSetStr("ts_filestatus_file_err", reskey);
            return (ret);
        }

        /// <summary>
        /// Convenience function, given a reskey and a system message.
        /// </summary>
        /// <param name="reskey">String key (resource) with a display message.
        /// This function will never take the key string and display it directly--
        /// the key string is keyed into the RESOURCE and a display string pulled 
        /// from it.  If the value of the param is bad in some way, a default 
        /// error is assigned.</param>
        /// <param name="sysmessage">Arbitrary, but helpful, system message.</param>
        /// <returns>A new runtime error object; either with the reskey that 
        /// was passed in or a default one.</returns>
        public static Hash Err(string reskey, string sysmessage) {
            Hash ret = Err(reskey);
            // An empty system message is left out, giving the same hash as Err(reskey).
            if (sysmessage == null || sysmessage.Length < 1) {
                return (ret);
            }
            ret.SafeSetStr("ts_filestatus_sysmsg", sysmessage);
            return (ret);
        }

        // Perform param sanity
        protected static bool CheckParams(AppRoot root)
            {
            // Passes only when root, its document manager, the user document and its store events
            // all exist.
            if (root == null) {
                return (false);
            }
            if (root.DocMgr == null) {
                return (false);
            }
            if (root.DocMgr.UserDoc == null) {
                return (false);
            }
            if (root.DocMgr.UserDoc.StoreEvents == null) {
                return (false);
            }
            return (true);
            }

        } // end class FileHelper
} // end namespace Util
