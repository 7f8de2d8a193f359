/*
 * Two static helpers: one joins a string array into a quoted Verify(...) expression, the other
 * returns the uppercase hexadecimal MD5 of a file's contents, read in 16 KiB chunks, or an empty
 * string when the file is missing or reading fails.
 */
using System;

namespace SymeRo
{
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Web.Script.Serialization;

    public class StrByParamsHelper
    {
        /// <summary>
        /// 将参数拼接为校验表达式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReturnStrByParams(string[] arr)
        {
            string str = string.Empty;
            if (arr != null)
            {
                // Items are taken as pairs: an even index is followed by a comma and an odd index
                // by a pipe, except the last item, so {a,1,b,2} gives "a","1"|"b","2"; an odd
                // count leaves a trailing comma.
                for (int index = 0; index < arr.Length; index++)
                {
                    str = str + "\"" + arr[index] + "\"";
                    if ((index % 2) == 0)
                    {
                        str = str + ",";
                    }
                    else
                    {
                        if (index == (arr.Length - 1))
                        {
                            break;
                        }
                        str = str + "|";
                    }
                }
                // An empty array stays empty and is returned without the Verify wrapper, while
                // null input returns null.
                if (str.Length > 0)
                {
                    str = "Verify(\"" + str + "\",1)";
                }
                return str;
            }
            else return null;
        }

        /// <summary>
        /// 获取文件md5
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFileMD5Hash(string name)
        {
            string result;
            if (!File.Exists(name))
            {
                result = "";
            }
            else
            {
                try
                {
                    int num = 16384;
                    byte[] array = new byte[num];
                    Stream stream = File.Open(name, FileMode.Open, FileAccess.Read, FileShare.Read);
                    HashAlgorithm hashAlgorithm = new MD5CryptoServiceProvider();
                    int count;
                    byte[] output = new byte[num];
                    // Each chunk goes to TransformBlock, and the zero-length TransformFinalBlock
                    // then completes the hash so that Hash can be read.
                    while ((count = stream.Read(array, 0, array.Length)) > 0)
                    {
                        hashAlgorithm.TransformBlock(array, 0, count, output, 0);
                    }
                    hashAlgorithm.TransformFinalBlock(array, 0, 0);
                    string text = BitConverter.ToString(hashAlgorithm.Hash);
                    hashAlgorithm.Clear();
                    stream.Close();
                    // BitConverter separates the bytes with dashes; removing them leaves 32
                    // hexadecimal characters.
                    text = text.Replace("-", "");
                    result = text;
                }
                catch (Exception)
                {
                    result = "";
                }
            }
            return result;
        }
    }
}
