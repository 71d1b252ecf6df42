/*
 * Carries an error message to WebSocket error handlers; it is read-only after construction.
 */
namespace WebSocketSharp
{
    using System;

    public class ErrorEventArgs : EventArgs
    {
        private string _message;

        internal ErrorEventArgs(string message)
        {
            this._message = message;
        }

        public string Message
        {
            get
            {
                return this._message;
            }
        }
    }
}
