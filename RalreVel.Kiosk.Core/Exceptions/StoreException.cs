/*
 * Base of the store errors; it carries only a message.
 */
using System;

namespace RalreVel.Kiosk.Core.Exceptions
{
    public class StoreException : Exception
    {
        public StoreException(string message) : base(message)
        {
        }
    }
}
