/*
 * Declares a serializable exception type with no members of its own. Its four constructors pass
 * the message, the inner exception or the serialization data straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace OpenPowerPoint.Exceptions
{
    [Serializable]
    public class ListNotClearable : Exception
    {
        public ListNotClearable() { }
        public ListNotClearable(string message) : base(message) { }
        public ListNotClearable(string message, Exception innerException) : base(message, innerException) { }
        protected ListNotClearable(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
