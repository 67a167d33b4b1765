/*
 * Implements an in-memory byte stream over one array with a read/write cursor. _origin, _position,
 * _length and _capacity are all absolute indices into _buffer, and Length, Position and
 * GetCapacity subtract _origin so callers see a window that starts at zero. Buffers built from a
 * capacity own their array and grow through EnsureCapacity and SetCapacity. Buffers built over a
 * caller's array keep using that array and cannot grow. Writes past the end extend _length and
 * zero any gap, and Close clears the open and writable flags so most members throw afterwards.
 */
using System;
using System.Runtime.InteropServices;

internal sealed class ByteBuffer : IDisposable
{
    /// <summary>
    /// For the array constructors this is the caller's own array, so writes here change it.
    /// </summary>
    private byte[] _buffer;

    private int _origin;

    /// <summary>
    /// May lie past _length after SetPosition or Seek; the next write zero-fills the gap.
    /// </summary>
    private int _position;

    /// <summary>
    /// Absolute end of data, not a count; the count is _length - _origin.
    /// </summary>
    private int _length;

    /// <summary>
    /// For a wrapped segment this is index + count, not the array length.
    /// </summary>
    private int _capacity;

    private bool _expandable;

    private bool _writable;

    private bool _isOpen;

    private bool _disposed;

    public ByteBuffer() : this(0) { }

    /// <summary>
    /// Capacity 0 gives an empty array; the first write then grows it to at least 256.
    /// </summary>
    public ByteBuffer(int capacity)
    {
        if (capacity < 0)
            throw new ArgumentOutOfRangeException();
        this._buffer = new byte[capacity];
        this._capacity = capacity;
        this._expandable = true;
        this._writable = true;
        this._origin = 0;
        this._isOpen = true;
    }

    public ByteBuffer(byte[] buffer) : this(buffer, true) { }

    /// <summary>
    /// The whole array counts as existing data, and reads start at its first byte.
    /// </summary>
    public ByteBuffer(byte[] buffer, bool writable)
    {
        if (buffer == null)
            throw new ArgumentNullException();
        this._buffer = buffer;
        this._length = this._capacity = buffer.Length;
        this._writable = writable;
        this._expandable = false;
        this._origin = 0;
        this._isOpen = true;
    }

    public ByteBuffer(byte[] buffer, int index, int count) : this(buffer, index, count, true) { }

    public ByteBuffer(byte[] buffer, int index, int count, bool writable)
    {
        if (buffer == null)
            throw new ArgumentNullException();
        if (index < 0)
            throw new ArgumentOutOfRangeException();
        if (count < 0)
            throw new ArgumentOutOfRangeException();
        // Compared as long so the check cannot wrap; a 10-byte array with index 4 allows count up
        // to 6.
        if ((long)(buffer.Length -
          index) < (long)count)
            throw new ArgumentException();
        this._buffer = buffer;
        this._position = this._origin = index;
        // Bytes past index + count stay outside the window, and because the buffer cannot expand,
        // writing past them throws in SetCapacity.
        this._length = this._capacity = index + count;
        this._writable = writable;
        this._expandable = false;
        this._isOpen = true;
    }

    public bool CanRead()
    {
        return this._isOpen;
    }

    public bool CanSeek()
    {
        return this._isOpen;
    }

    public bool CanWrite()
    {
        return this._writable;
    }

    public void Close()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public void Dispose()
    {
        Close();
    }

    private void Dispose(bool disposing)
    {
        if (!this._disposed)
        {
            if (disposing)
            {
                this._isOpen = false;
                this._writable = false;
                this._expandable = false;
            }
            this._disposed = true;
        }
    }

    /// <summary>
    /// Grows to the largest of value, 256 and twice the capacity: capacity 300 needing 301 becomes
    /// 600, and capacity 0 needing 10 becomes 256. It returns true only when a new, zero-filled
    /// array was allocated, which tells callers they can skip clearing.
    /// </summary>
    private bool EnsureCapacity(int value)
    {
        if (value < 0)
            throw new System.IO.IOException();
        if (value > this._capacity)
        {
            int num = value;
            if (num < 256)
                num = 256;
            if (num < this._capacity * 2)
                num = this._capacity * 2;
            SetCapacity(num);
            return true;
        }
        return false;
    }

    public void Flush()
    {
    }

    /// <summary>
    /// Returns the live backing array, including bytes outside the window.
    /// </summary>
    internal byte[] GetBuffer()
    {
        return this._buffer;
    }

    /// <summary>
    /// length receives the absolute end index, not the byte count.
    /// </summary>
    internal void GetSegment(out int origin, out int length)
    {
        if (!this._isOpen)
            throw new Exception();
        origin = this._origin;
        length = this._length;
    }

    internal int GetPosition()
    {
        if (!this._isOpen)
            throw new Exception();
        return this._position;
    }

    /// <summary>
    /// Skips up to count bytes without copying: with 10 bytes and the cursor at 7, Advance(5) moves
    /// 3. A cursor past the end or a negative count moves nothing.
    /// </summary>
    public int Advance(int count)
    {
        if (!this._isOpen)
            throw new Exception();
        int num = this._length - this._position;
        if (num > count)
            num = count;
        if (num < 0)
            num = 0;
        this._position += num;
        return num;
    }

    public int GetCapacity()
    {
        if (!this._isOpen)
            throw new Exception();
        return this._capacity - this._origin;
    }

    /// <summary>
    /// Copies the first _length bytes into an array of exactly value bytes. Only expandable buffers
    /// get past the check, and shrinking below the data throws; a value of 0 sets the array to
    /// null.
    /// </summary>
    public void SetCapacity(int value)
    {
        if (!this._isOpen)
            throw new Exception();
        if (value != this._capacity)
        {
            if (!this._expandable)
                throw new Exception();
            if (value < this._length)
                throw new ArgumentOutOfRangeException();
            if (value > 0)
            {
                byte[] array = new byte[value];
                if (this._length > 0)
                    Buffer.BlockCopy(this._buffer, 0, array, 0,
                      this._length);
                this._buffer = array;
            }
            else
                this._buffer = null;
            this._capacity = value;
        }
    }

    public long Length()
    {
        if (!this._isOpen)
            throw new Exception();
        return this._length - this._origin;
    }

    public long Position()
    {
        if (!this._isOpen)
            throw new Exception();
        return this._position - this._origin;
    }

    /// <summary>
    /// Positions past the data end are accepted: reads there return nothing, and writes zero-fill
    /// the gap.
    /// </summary>
    public void SetPosition(long value)
    {
        if (!this._isOpen)
            throw new Exception();
        if (value < 0L)
            throw new ArgumentOutOfRangeException();
        if (value > 2147483647L)
            throw new ArgumentOutOfRangeException();
        this._position = this._origin + (int)value;
    }

    public int Read([In][Out] byte[] buffer, int offset, int count)
    {
        if (!this._isOpen)
            throw new Exception();
        if (buffer == null)
            throw new ArgumentNullException();
        if (offset < 0)
            throw new ArgumentOutOfRangeException();
        if (count < 0)
            throw new ArgumentOutOfRangeException();
        if ((long)(buffer.Length - offset) < (long)count)
            throw new ArgumentException();
        int num = this._length - this._position;
        if (num > count)
            num = count;
        if (num <= 0)
            return 0;
        // Runs of 8 bytes or fewer are copied last-to-first in a loop instead of Buffer.BlockCopy.
        if (num <= 8)
        {
            int num2 = num;
            while (--num2 >= 0)
                buffer[offset + num2] = this._buffer[this._position + num2];
        }
        else
            Buffer.BlockCopy(this._buffer, this._position, buffer, offset, num);
        this._position += num;
        return num;
    }

    public int ReadByte()
    {
        if (!this._isOpen)
            throw new Exception();
        if (this._position >= this._length)
            return -1;
        return this._buffer[this._position++];
    }

    /// <summary>
    /// Begin is relative to _origin, Current to the cursor and End to the data end, and landing
    /// before _origin throws IOException. The return is the absolute _position, so with a nonzero
    /// _origin it exceeds Position() by _origin.
    /// </summary>
    public long Seek(long offset, System.IO.SeekOrigin loc)
    {
        if (!this._isOpen)
            throw new Exception();
        if (offset > 2147483647L)
            throw new ArgumentOutOfRangeException();
        switch (loc)
        {
            case System.IO.SeekOrigin.Begin:
                if (offset < 0L)
                    throw new System.IO.IOException();
                this._position = this._origin + (int)offset;
                break;
            case System.IO.SeekOrigin.Current:
                if (offset + (long)this._position < (long)this._origin)
                    throw new System.IO.IOException();
                this._position += (int)offset;
                break;
            case System.IO.SeekOrigin.End:
                if (this._length + offset < this._origin)
                    throw new System.IO.IOException();
                this._position = this._length + (int)offset;
                break;
            default:
                throw new ArgumentException();
        }
        return this._position;
    }

    /// <summary>
    /// When the length grows inside the current array, the bytes between the old and new end are
    /// cleared so that contents from before a shrink do not reappear. A cursor past the new end is
    /// pulled back to it.
    /// </summary>
    public void SetLength(long value)
    {
        if (!this._writable)
            throw new Exception();
        if (value > 2147483647L)
            throw new ArgumentOutOfRangeException();
        if (value < 0L || value > ((long)int.MaxValue) - (long)this._origin)
            throw new ArgumentOutOfRangeException();
        int num = this._origin + (int)value;
        if (!EnsureCapacity(num) && num > this._length)
            Array.Clear(this._buffer, this._length, num -
              this._length);
        this._length = num;
        if (this._position > num)
            this._position = num;
    }

    public byte[] ToArray()
    {
        byte[] array = new byte[this._length - this._origin];
        Buffer.BlockCopy(this._buffer, this._origin, array, 0,
          this._length - this._origin);
        return array;
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        if (!this._isOpen)
            throw new Exception();
        if (!this._writable)
            throw new Exception();
        if (buffer == null)
            throw new ArgumentNullException();
        if (offset < 0)
            throw new ArgumentOutOfRangeException();
        if (count < 0)
            throw new ArgumentOutOfRangeException();
        if ((long)(buffer.Length -
          offset) < (long)count)
            throw new ArgumentException();
        // A negative sum means position + count overflowed int.
        int num = this._position + count;
        if (num < 0)
            throw new System.IO.IOException();
        if (num > this._length)
        {
            // A cursor past the old end leaves stale bytes in [_length, _position) that must be
            // zeroed, unless EnsureCapacity just supplied a fresh array.
            bool flag = this._position > this._length;
            if (num > this._capacity && EnsureCapacity(num))
                flag = false;
            if (flag)
                Array.Clear(this._buffer, this._length, num -
                  this._length);
            this._length = num;
        }
        if (count <= 8)
        {
            int i = count;
            while (--i >= 0)
                this._buffer[this._position + i] = buffer[offset +
                  i];
        }
        else
            Buffer.BlockCopy(buffer, offset, this._buffer,
              this._position, count);
        this._position = num;
    }

    /// <summary>
    /// Follows the same steps as Write for one byte; the clear stops at _position because that byte
    /// is written next.
    /// </summary>
    public void WriteByte(byte value)
    {
        if (!this._isOpen)
            throw new Exception();
        if (!this._writable)
            throw new Exception();
        if (this._position >= this._length)
        {
            int num = this._position + 1;
            bool flag = this._position > this._length;
            if (num >= this._capacity && EnsureCapacity(num))
                flag = false;
            if (flag)
                Array.Clear(this._buffer, this._length, this._position -
                  this._length);
            this._length = num;
        }
        this._buffer[this._position++] = value;
    }

    public void WriteTo(System.IO.Stream stream)
    {
        if (!this._isOpen)
            throw new Exception();
        if (stream == null)
            throw new ArgumentNullException();
        stream.Write(this._buffer, this._origin, this._length - this._origin);
    }

    /// <summary>
    /// Reads four bytes as big-endian: 0x12 0x34 0x56 0x78 give 0x12345678. If fewer remain, the
    /// cursor moves to the end before the exception.
    /// </summary>
    internal int ReadBigEndianInt32()
    {
        if (!this._isOpen)
            throw new Exception();
        int position;
        this._position = (position = this._position + 4);
        int i = position;
        if (i > this._length)
        {
            this._position = this._length;
            throw new Exception();
        }
        return this._buffer[i - 3] << 16 | (this._buffer[i - 4] << 24 | (this._buffer[i - 2] << 8 | this._buffer[i - 1]));
    }
}
