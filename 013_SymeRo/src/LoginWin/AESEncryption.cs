/*
 * Turns a string into Rijndael ciphertext and back, keyed by the UTF-8 bytes of a caller's string,
 * with a class-wide IV that the static constructor fills once before either method runs.
 * AESEncrypt writes through a CryptoStream into memory, and AESDecrypt reads through one over the
 * ciphertext, so bytes decrypt only with the same key string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SymeRo.LoginWin
{
    class AESEncryption
    {
        static byte[] _key1;
        public AESEncryption()
        {
            
        }
        static AESEncryption()
        {
            _key1 = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        }

        public static byte[] AESEncrypt(String plainText, string strKey)
        {
            SymmetricAlgorithm des = Rijndael.Create();
            byte[] inputByteArray = Encoding.UTF8.GetBytes(plainText);
            // Rijndael takes only 16, 24 or 32 key bytes, so a key string with any other UTF-8
            // length makes this assignment throw.
            des.Key = Encoding.UTF8.GetBytes(strKey);
            des.IV = _key1;
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // Writes the padded final block; calling ToArray before this would leave that block
            // out.
            cs.FlushFinalBlock();
            byte[] ret = ms.ToArray();
            cs.Close();
            ms.Close();
            return ret;
        }

        public static byte[] AESDecrypt(byte[] cipherText, string strKey)
        {
            SymmetricAlgorithm des = Rijndael.Create();
            des.Key = Encoding.UTF8.GetBytes(strKey);
            des.IV = _key1;
            byte[] decryptBytes = new byte[cipherText.Length];
            MemoryStream ms = new MemoryStream(cipherText);
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Read);
            cs.Read(decryptBytes, 0, decryptBytes.Length);
            cs.Close();
            ms.Close();
            return decryptBytes;
        }
    }
}
