namespace ZalraNia.Infrastructure
{
    using System;
    using System.Text;

    #region classes
    internal class AutoResizeBuffer<T>
    {
        internal const int BuffersizeIncrement = 4096;
        internal const int DefaultSizeOfBuffer = 4096;
        private const double MinBuffertoMaintain = .15;

        // Used to keep the {BuffersizeIncrement} size buffer for processing incomplete messages
        private T[] msgBuffer;

        /// <summary>
        /// Stores the current position in the buffer for reading
        /// The Code server assumes that the data has not been read
        /// </summary>
        internal int ReadBufferIndex { get; set; }

        /// <summary>
        /// Stores the current position in the buffer for writing
        /// </summary>
        internal int EndBufferIndex { get; set; }

        /// <summary>
        /// Internal data buffer, Auto resized to incorporate current read. Can be filled with incomplete messages. Check for Encoding to see what gets stored in
        /// the buffer. This assumes char to be 16 bits on all platforms. Should be taken care of, if otherwise.
        /// </summary>
        internal T[] Buffer
        {
            get
            {
                return msgBuffer;
            }
        }

        /// <summary>
        /// Constructor with default buffer size
        /// </summary>
        internal AutoResizeBuffer()
        {
            this.msgBuffer = new T[DefaultSizeOfBuffer];
        }

        /// <summary>
        /// Used to resize the in memory buffer, incase the remianing unallocated space
        /// is less than MinBuffertoMaintain
        /// </summary>
        internal void ResizeIfNeeded()
        {
            // The buffer grows when less than 15% of it is free. E.g. with length 4096 and
            // EndBufferIndex 3500, 596/4096 ≈ 0.145, so it becomes 8192. Only one step is added
            // per call.
            if ((((double)(this.Buffer.Length - EndBufferIndex)) / this.Buffer.Length) < MinBuffertoMaintain)
            {
                Array.Resize(ref this.msgBuffer, this.msgBuffer.Length + DefaultSizeOfBuffer);
            }
        }

        /// <summary>
        /// Removes the first {numBytesToBeRemoved} items from the buffer if greater than 0
        /// </summary>
        /// <param name="numBytesToBeRemoved"></param>
        internal void ShrinkBuffer(int numBytesToBeRemoved)
        {
            if (numBytesToBeRemoved > 0)
            {
                // E.g. with EndBufferIndex 5000 and 1000 removed, the result is a 4000-item buffer
                // holding items 1000 to 4999, and EndBufferIndex becomes 4000.
                T[] retval = new T[Math.Max(EndBufferIndex - numBytesToBeRemoved, DefaultSizeOfBuffer)];

                // When nothing remains, a fresh DefaultSizeOfBuffer buffer is kept. Otherwise the
                // copy is sized exactly and has no free space until ResizeIfNeeded grows it.
                if (EndBufferIndex - numBytesToBeRemoved > 0)
                {
                    retval = new T[EndBufferIndex - numBytesToBeRemoved];
                    Array.Copy(this.msgBuffer, numBytesToBeRemoved, retval, 0, (EndBufferIndex - numBytesToBeRemoved));
                }

                this.msgBuffer = retval;
                // The read position is reset to 0 rather than moved back, so the caller must have
                // read exactly up to the removed count.
                ReadBufferIndex = 0;
                EndBufferIndex = EndBufferIndex - numBytesToBeRemoved;
            }
        }
    }
    #endregion
}
