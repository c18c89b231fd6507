using System;
using System.Text.RegularExpressions;

namespace CyraNia.Environment
{
    /// <summary>
    /// Licence text regions: the head is what stands up to the opening brace of the licence body.
    /// </summary>
    internal class RegionManager
    {
        /// <summary>
        /// Pattern a licence text must match.
        /// </summary>
        string m_Pattern;

        /// <summary>
        /// Message of the exception for a text that does not match.
        /// </summary>
        string m_ErrorMessage;

        internal RegionManager(string Pattern, string ErrorMessage)
        {
            m_Pattern = Pattern;
            m_ErrorMessage = ErrorMessage;
        }

        /// <summary>
        /// The licence body: the text after its opening brace, leading line breaks removed.
        /// </summary>
        internal string CutHeadRegion(string Value)
        {
            if (Value == null || !Regex.IsMatch(Value, m_Pattern))
                throw new Exception(m_ErrorMessage);

            return Value.Substring(Value.IndexOf('{') + 1).TrimStart();
        }
    }
}
