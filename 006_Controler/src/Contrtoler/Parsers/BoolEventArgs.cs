/*
 * Event payload that passes one settable boolean, Value, to event handlers.
 */
using System;

namespace Contrtoler.Parsers
{
    public class BoolEventArgs : EventArgs
    {
        public bool Value { get; set; }
    }
}
