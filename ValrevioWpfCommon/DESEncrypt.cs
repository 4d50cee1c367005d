/*
 * DES helpers that use one key string, encoded with Encoding.Default, as both key and IV.
 * DesEncrypt turns a string into the Encoding.Default bytes of uppercase hex text. DesDecrypt
 * reads raw cipher bytes and returns the first line of text. To decrypt DesEncrypt's output, turn
 * the bytes back into a string with Encoding.Default, then into raw bytes with StrToHexByte.
 * byteToHexStr and StrToHexByte are the two directions of that hex conversion.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace ValrevioWpfCommon
{
    public sealed class DESEncrypt
    {
        private DESEncrypt()
        {

        }
        /// <summary>
        /// Must encode to exactly 8 bytes under Encoding.Default, because DES rejects any other key
        /// or IV size.
        /// </summary>
        private static string key = "12345678";

        //加密
        public static byte[] DesEncrypt(string encryptString)
        {
            //把密钥转换成字节数组
            byte[] keys = Encoding.Default.GetBytes(key);
            //建立加密对象的密钥和偏移量
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            //Write  the  byte  array  into  a  memory  stream
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(keys, keys), CryptoStreamMode.Write);

            StreamWriter sw = new StreamWriter(cs);
            // WriteLine appends a newline, which ReadLine in DesDecrypt strips again. The writer
            // uses StreamWriter's default UTF-8 encoding.
            sw.WriteLine(encryptString);
            // Closing the writer flushes it and closes the crypto stream, which writes the final
            // PKCS7-padded block; ToArray still works on the closed MemoryStream.
            sw.Close();
            cs.Close();
            //转成Byte[]
            byte[] retB = ms.ToArray();
            ms.Close();

            //因为待传输的数据中包含了控制字符，影响字符传 所以这里把数据转换成16进制字符串 
            string retS = byteToHexStr(retB);
            // For example, cipher bytes {0x0A, 0xFF} become the text "0AFF", which is returned as
            // its Encoding.Default bytes.
            return Encoding.Default.GetBytes(retS);
        }
        //解密  DES  
        public static string DesDecrypt(byte[] CypherText)
        {
            //把密钥转换成字节数组
            byte[] keys = Encoding.Default.GetBytes(key);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(CypherText);
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(keys, keys), CryptoStreamMode.Read);
            // StreamReader decodes UTF-8 by default, matching the writer in DesEncrypt.
            StreamReader sr = new StreamReader(cs);
            string str = null;

            try
            {
                // A wrong key or damaged input usually throws on bad padding while reading. Only
                // the first line of the plaintext is returned.
                str = sr.ReadLine();
            }

            catch (Exception)
            {
                //返回了未知数据   返回空字符串""
                Console.WriteLine("返回了未知数据");
                return "";
            }     
            sr.Close();
            cs.Close();
            ms.Close();
            return str;
        }

        /// <summary>
        /// 字节数组转16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string byteToHexStr(byte[] bytes)
        {
            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Each byte becomes two uppercase hex digits, so the output is twice the input
                    // length; a null array gives an empty string.
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }

        /// <summary>   
        /// 字符串转16进制字节数组   
        /// </summary>   
        /// <param name="hexString"></param>   
        /// <returns></returns>   
        public static byte[] StrToHexByte(string hexString)
        {
            // Spaces are removed first, so "0A FF" and "0AFF" both give {0x0A, 0xFF}. An odd
            // trailing character is dropped by the integer division, and non-hex pairs make
            // Convert.ToByte throw.
            hexString = hexString.Replace(" ", "");
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }
    }
}
