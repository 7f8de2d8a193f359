/*
 * Holds a ten-byte stroke identifier and gives it value semantics: equality compares the bytes,
 * the hash mixes them in two halves, and ToString lists them.
 */
using System;
using System.Text;

namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// @since   : API 7.1
    /// @status  : final
    /// @category: ink
    ///
	/// </summary>
    public class InkStrokeId
    {
		public InkStrokeId(byte[] data)
        {
            if (data.Length != 10)
            {
                throw new ArgumentException("byte array used for initializing a InkStrokeId must have a length of 10.");
            }
            // The array is stored by reference, not copied, so changing it afterwards changes this
            // id's equality and hash.
            this.data = data;
        }

        internal byte[] data;

		public override int GetHashCode()
        {
            // Each five-byte half is hashed separately, seeded with 17 and 13, and the halves are
            // then XORed; neither half can pass int.MaxValue, the largest being about 1.67e9 when
            // all five bytes are 255.
            int result = 17;
            result = 37 * result + data[0];
            result = 37 * result + data[1];
            result = 37 * result + data[2];
            result = 37 * result + data[3];
            result = 37 * result + data[4];
            int x0 = result;
            result = 13;
            result = 37 * result + data[5];
            result = 37 * result + data[6];
            result = 37 * result + data[7];
            result = 37 * result + data[8];
            result = 37 * result + data[9];
            result ^= x0;
            return result;
        }

		public override bool Equals(object obj)
        {
			InkStrokeId that = obj as InkStrokeId;
			if (that == null)
            {
                return false;
            }
            int length0 = data.GetLength(0);
            int length1 = that.data.GetLength(0);
            if (length0 != length1)
            {
                return false;
            }
            // After the length check, bytes are compared in order and the first mismatch returns
            // false.
            for (int i = 0; i < length0; i++)
            {
                if (data[i] != that.data[i])
                {
                    return false;
                }
            }
			return true;
        }

		public override String ToString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("InkStrokeId([");
            for (int i = 0; i < data.Length; i++)
            {
                if (i > 0)
                {
                    // Items are separated by " ,", so bytes starting 1, 2 print as "InkStrokeId([1
                    // ,2 ,".
                    s.Append(" ,");
                }
                s.Append(data[i].ToString());
            }
            s.Append("])");
			return s.ToString();
        }
    }
}
