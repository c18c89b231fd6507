using System;

namespace CyraNia.Utilities
{
    /// <summary>
    /// The product's internal failures; the scan engine throws the names of ExceptionType.
    /// </summary>
    public class InternalException : Exception
    {
        public enum ExceptionType
        {
            CAN_NOT_GET_PUBLIC_KEY
        }
    }
}
