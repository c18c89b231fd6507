/*
 * Supplies the four usual exception constructors. Each forwards its arguments to the matching
 * constructor of the root-namespace ScanErrors.TwainException, so this class adds no state of its
 * own.
 */
using System;

namespace Scanner.Twain.Exceptions
{
    /// <summary>
    /// global:: makes ScanErrors resolve from the root namespace, not from any same-named namespace
    /// or type reachable from Scanner.Twain.
    /// </summary>
    internal class TwainException : global::ScanErrors.TwainException
    {
        internal TwainException()
        {
        }

        internal TwainException(string message)
            : base(message)
        {
        }

        internal TwainException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        internal TwainException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
