/*
 * Sealed exception whose constructors are internal, so only this assembly can create it while
 * other code can still catch it.
 */
using System;
using System.Runtime.Serialization;

namespace SecureDataOrganizerApp
{
    [Serializable]
    public sealed class SecureDataOrganizerException : Exception
    {
        internal SecureDataOrganizerException() { }
        internal SecureDataOrganizerException(String message) : base(message) { }
        internal SecureDataOrganizerException(String message,
                                                  Exception nestedException)
            : base(message, nestedException) { }

        /// <summary>
        /// Private, as the class is sealed; the runtime uses it to rebuild the exception from
        /// SerializationInfo.
        /// </summary>
        private SecureDataOrganizerException(
            SerializationInfo serializationInfo,
            StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) { }
    }
}
