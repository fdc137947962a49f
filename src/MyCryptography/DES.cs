/*
 * Mirrors the AES helper with DES: UTF-8 text is encrypted with a fixed key and IV into Base64,
 * and that Base64 is decrypted back to UTF-8 text. Any exception raised inside the try blocks is
 * swallowed and reported as a null return. Base64 parsing in DESDecrypt runs before its try and
 * can throw.
 */
namespace MyCryptography
{
    using System.Security.Cryptography;
    using System.Text;
    using System.IO;
    using System;

    public class DES
    {
        /// <summary>
        /// DES takes an 8-byte key, and these eight ASCII characters supply it after UTF-8
        /// encoding. Any other length makes both methods return null.
        /// </summary>
        private const string TREE = "DES_KEY_";
        private const string NEWBEE = "DES_IV_PLACEHLD_";

        private static string Key { get { return TREE; } }

        private static string IV { get { return NEWBEE; } }

        /// <summary>
        /// DES加密,使用CBC方式
        /// <param name="plainStr">需要加密的字符串</param>
        /// <returns>Base64编码的加密后字符串，处理失败时返回null</returns>
        /// </summary>
        public static string DESEncrypt(string plainStr)
        {
            byte[] keyValue = System.Text.Encoding.UTF8.GetBytes(Key), //加密密钥
                ivs = System.Text.Encoding.UTF8.GetBytes(IV),//加密向量,必须和加密密钥一一对应
                sourceBytes = System.Text.Encoding.UTF8.GetBytes(plainStr);

            // Left null when the key, IV or stream work fails inside the try.
            string encryptStr = null;
            var DES = new DESCryptoServiceProvider();
            try
            {
                //定义字节流,存储密文
                using (MemoryStream mStream = new MemoryStream())
                {
                    //把内存流对象包装成加密流对象
                    using (CryptoStream cStream = new CryptoStream(mStream, DES.CreateEncryptor(keyValue, ivs), CryptoStreamMode.Write))
                    {
                        //写入目标数据，完成加密过程
                        cStream.Write(sourceBytes, 0, sourceBytes.Length);
                        // Emits the padded final block before the stream contents are read out as
                        // Base64.
                        cStream.FlushFinalBlock();
                        encryptStr = Convert.ToBase64String(mStream.ToArray());
                    }
                }
            }
            catch { }

            //释放资源
            DES.Clear();

            return encryptStr;

        }


        /// <summary>
        /// DES解密,使用CBC方式
        /// </summary>
        /// <param name="encryptStr">需要解密的字符串</param>
        /// <returns>解密后的字符串</returns>
        public static string DESDecrypt(string encryptStr)
        {
            byte[] keyValue = System.Text.Encoding.UTF8.GetBytes(Key), //加密密钥
                ivs = System.Text.Encoding.UTF8.GetBytes(IV);//加密向量,必须和加密密钥一一对应
            // This runs outside the try, so invalid Base64 throws FormatException to the caller
            // rather than yielding null.
            byte[] encryptBytes = Convert.FromBase64String(encryptStr);

            string decryptStr = null;
            var DES = new DESCryptoServiceProvider();
            try
            {
                //定义字节流,存储解密后的目标字节
                using (MemoryStream mStream = new MemoryStream())
                {
                    //使用内存流把数据流对象进行包装，生成加密流对象
                    using (CryptoStream cStream = new CryptoStream(mStream, DES.CreateDecryptor(keyValue, ivs), CryptoStreamMode.Write))
                    {
                        //把密文写入到加密流中，完成解密过程
                        cStream.Write(encryptBytes, 0, encryptBytes.Length);
                        // Padding is checked here, so ciphertext made with other settings usually
                        // throws and the method returns null.
                        cStream.FlushFinalBlock();
                        decryptStr = System.Text.Encoding.UTF8.GetString(mStream.ToArray());
                    }
                }
            }
            catch { }

            //释放资源
            DES.Clear();

            return decryptStr;
        }
    }
}
