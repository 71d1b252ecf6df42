// Stand-in for the websocket-sharp internals that src/WebSocketSharp/CloseEventArgs.cs and
// ErrorEventArgs.cs need (PayloadData, ByteOrder, Ext.SubArray, Ext.ToUInt16). Compiled into the
// game's assembly next to those two files, since these are internal there.
using System;

namespace WebSocketSharp
{
    internal class PayloadData
    {
        readonly byte[] applicationData;

        internal PayloadData(byte[] applicationData)
        {
            this.applicationData = applicationData ?? new byte[0];
        }

        public byte[] ApplicationData
        {
            get { return applicationData; }
        }
    }

    internal enum ByteOrder
    {
        Little,
        Big
    }

    internal static class Ext
    {
        /// <summary>A copy of length elements of array, from startIndex.</summary>
        public static T[] SubArray<T>(this T[] array, int startIndex, int length)
        {
            if (array == null) throw new ArgumentNullException("array");
            if (startIndex < 0 || startIndex > array.Length) throw new ArgumentOutOfRangeException("startIndex");
            if (length < 0 || length > array.Length - startIndex) throw new ArgumentOutOfRangeException("length");
            var copy = new T[length];
            Array.Copy(array, startIndex, copy, 0, length);
            return copy;
        }

        /// <summary>The first two bytes of source as an unsigned 16-bit number in the given byte order.</summary>
        public static ushort ToUInt16(this byte[] source, ByteOrder sourceOrder)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (source.Length < 2) throw new ArgumentException("Needs at least two bytes.", "source");
            return sourceOrder == ByteOrder.Big
                ? (ushort)((source[0] << 8) | source[1])
                : (ushort)(source[0] | (source[1] << 8));
        }
    }
}
