using System;
using System.Collections.Generic;

namespace PDFProtector.Wizard
{
    /// <summary>
    /// The values the wizard pages share, by name. The host hands one instance to every page.
    /// </summary>
    class WizardData : Dictionary<string, object>
    {
        /// <summary>
        /// A missing key, or a value of another type, gives defaultValue.
        /// </summary>
        public T GetValue<T>(string key, T defaultValue)
        {
            object pValue;
            if (TryGetValue(key, out pValue) && pValue is T)
                return (T)pValue;

            return defaultValue;
        }
    }
}
