/*
 * Declares a serializable exception type with no extra state. The usual empty, message,
 * inner-exception and deserialization constructors each hand their arguments directly to the
 * Exception base.
 */
using System;
using System.Runtime.Serialization;

namespace OpenPowerPoint.Exceptions
{
    [Serializable]
    public class TemplateException : Exception
    {
        public TemplateException() { }
        public TemplateException(string message) : base(message) { }
        public TemplateException(string message, Exception innerException) : base(message, innerException) { }
        protected TemplateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
