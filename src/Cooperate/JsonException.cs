/*
 * Exception raised by the JSON parser and serializer, carrying only a message.
 */
using System;

namespace Selnotec.www.Rules.Cooperate
{
    public class JsonException : Exception
    {
        public JsonException(string message) : base(message)
        {
        }
    }
}
