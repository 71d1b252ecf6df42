/*
 * Carries the status of a closed WebSocket connection. The constructor parses the close payload
 * into a status code and reason text, and WasClean is set internally afterwards.
 */
namespace WebSocketSharp
{
    using System;
    using System.Text;

    public class CloseEventArgs : EventArgs
    {
        private bool _clean;
        private ushort _code;
        private string _reason;

        internal CloseEventArgs(PayloadData payload)
        {
            byte[] applicationData = payload.ApplicationData;
            int count = applicationData.Length;
            // The first two bytes are read big-endian, so 03 E8 gives 1000; with fewer than two
            // bytes the code falls back to 0x3ed.
            this._code = (count > 1) ? applicationData.SubArray<byte>(0, 2).ToUInt16(ByteOrder.Big) : ((ushort) 0x3ed);
            // Bytes after the code are UTF-8 reason text; a payload of exactly two bytes gives an
            // empty reason.
            this._reason = (count > 2) ? Encoding.UTF8.GetString(applicationData.SubArray<byte>(2, count - 2)) : string.Empty;
        }

        public ushort Code
        {
            get
            {
                return this._code;
            }
        }

        public string Reason
        {
            get
            {
                return this._reason;
            }
        }

        public bool WasClean
        {
            get
            {
                return this._clean;
            }
            internal set
            {
                this._clean = value;
            }
        }
    }
}
