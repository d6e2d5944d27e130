namespace Agilent.TMFramework.Connectivity.WebPageScraper
{
    using System.Collections.Generic;

    /// <summary>
    /// Reads are case-sensitive and report a missing key through a fallback value rather than by
    /// throwing.
    /// </summary>
    public sealed class DataDictionary : Dictionary<string, string>
    {
        /// <summary>
        /// Gets the value according to the case-sensitive key.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>Value.</returns>
        public string SafeGet(string key)
        {
            // ContainsKey throws on a null key, so null is treated as missing.
            if (key == null) return string.Empty;

            if (this.ContainsKey(key))
            {
                return this[key];
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the value according to the case-sensitive key and returns the value as a boolean.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>Value as a boolean.</returns>
        public bool GetBoolean(string key)
        {
            string strValue = this.SafeGet(key);

            if (strValue.Length == 0) return false;

            bool value = false;
            bool result = false;

            // TryParse accepts "true" or "FALSE" in any case, but text such as "1" falls back to
            // false.
            result = bool.TryParse(strValue, out value);
            if (!result) return false;    // could not convert value to bool type.

            return value;
        }

        /// <summary>
        /// Gets the value according to the case-sensitive key and returns the value as an integer.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>Value as an int32.</returns>
        public int GetInteger(string key)
        {
            string strValue = this.SafeGet(key);

            // int.MinValue stands for missing or unparsable text, including out-of-range text such
            // as "3000000000", so callers must test for it.
            if (strValue.Length == 0) return int.MinValue;

            int value = 0;
            bool result = false;

            result = int.TryParse(strValue, out value);

            if (!result) return int.MinValue;    // could not convert value to int type.

            return value;
        }
    }
}
