/*
 * Encrypts and decrypts strings with Rijndael in its default CBC mode, using one fixed UTF-8 key
 * and IV for both directions, so AESDecrypt can only read back text made by AESEncrypt. Encryption
 * turns UTF-8 text into Base64 ciphertext, and decryption reverses that path. The one-argument
 * methods catch failures inside their try blocks and return null. The two-argument overloads wrap
 * them and can turn that null into an empty string.
 */
namespace MyCryptography
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public class AES
    {
        /// <summary>
        /// The key bytes are the UTF-8 encoding of this string, and its 32 ASCII characters give a
        /// 32-byte key. A length other than 16, 24 or 32 bytes makes CreateEncryptor throw inside
        /// the try, so every call returns null.
        /// </summary>
        private const string TREE = "AES_KEY_PLACEHOLDER_000000000000";
        /// <summary>
        /// Its 16 bytes match the 128-bit block size, which the IV length must equal. Changing it
        /// or the key leaves existing ciphertext undecryptable.
        /// </summary>
        private const string NEWBEE = "AES_IV_PLACEHLD_";

        private static string Key { get { return TREE; } }

        private static string IV { get { return NEWBEE; } }

        /// <summary>
        /// AES加密,使用CBC方式
        /// <param name="plainStr">需要加密的字符串</param>
        /// <returns>如果处理失败，返回null值；如果处理成功，返回加密后的字符串</returns>
        /// </summary>
        public static string AESEncrypt(string plainStr)
        {
            byte[] keyValue = System.Text.Encoding.UTF8.GetBytes(Key), //加密密钥
                ivs = System.Text.Encoding.UTF8.GetBytes(IV),//加密向量,必须和加密密钥一一对应
                sourceBytes = System.Text.Encoding.UTF8.GetBytes(plainStr);

            // Stays null if any step inside the try throws, which is how callers tell that
            // encryption failed.
            string encryptStr = null;
            var AES = Rijndael.Create();
            try
            {

                //定义字节流,存储密文
                using (MemoryStream mStream = new MemoryStream())
                {
                    //把内存流对象包装成加密流对象
                    using (CryptoStream cStream = new CryptoStream(mStream, AES.CreateEncryptor(keyValue, ivs), CryptoStreamMode.Write))
                    {
                        //写入目标数据，完成加密过程
                        cStream.Write(sourceBytes, 0, sourceBytes.Length);
                        // Pads and writes the last block. It must run before ToArray below, or the
                        // Base64 would lack the final block.
                        cStream.FlushFinalBlock();
                        encryptStr = Convert.ToBase64String(mStream.ToArray());
                    }
                }
            }
            catch { }

            //释放资源
            AES.Clear();

            return encryptStr;

        }

        /// <summary>
        /// AES加密,使用CBC方式
        /// </summary>
        /// <param name="plainStr">需要加密的字符串</param>
        /// <param name="returnNull">定义加密失败时是否返回null</param>
        /// <returns>如果处理失败，根据returnNull返回对应值; 如果处理成功，返回加密后的字符串</returns>
        public static string AESEncrypt(string plainStr, bool returnNull)
        {
            // Null here only means the try block in AESEncrypt caught an exception.
            string encryptStr = AESEncrypt(plainStr);
            return returnNull ? encryptStr : (encryptStr ?? string.Empty);
        }

        /// <summary>
        /// AES解密,使用CBC方式
        /// </summary>
        /// <param name="encryptStr">需要解密的字符串</param>
        /// <returns>解密后的字符串</returns>
        public static string AESDecrypt(string encryptStr)
        {
            byte[] keyValue = System.Text.Encoding.UTF8.GetBytes(Key), //加密密钥
                ivs = System.Text.Encoding.UTF8.GetBytes(IV);//加密向量,必须和加密密钥一一对应
            // This runs outside the try, so malformed Base64 or a null argument throws to the
            // caller instead of returning null.
            byte[] encryptBytes = Convert.FromBase64String(encryptStr);

            string decryptStr = null;
            var AES = Rijndael.Create();
            try
            {
                //定义字节流,存储解密后的目标字节
                using (MemoryStream mStream = new MemoryStream())
                {
                    //使用内存流把数据流对象进行包装，生成加密流对象
                    using (CryptoStream cStream = new CryptoStream(mStream, AES.CreateDecryptor(keyValue, ivs), CryptoStreamMode.Write))
                    {
                        //把密文写入到加密流中，完成解密过程
                        cStream.Write(encryptBytes, 0, encryptBytes.Length);
                        // Checks and strips the padding. A wrong key, altered ciphertext or a
                        // length that is not a multiple of 16 usually throws here, which leaves
                        // decryptStr null.
                        cStream.FlushFinalBlock();
                        decryptStr = System.Text.Encoding.UTF8.GetString(mStream.ToArray());
                    }
                }
            }
            catch { }

            //释放资源
            AES.Clear();

            return decryptStr;
        }

        /// <summary>
        /// AES解密,使用CBC方式
        /// </summary>
        /// <param name="encryptStr">需要解密的字符串</param>
        /// <param name="returnNull">定义解密失败时是否返回null</param>
        /// <returns>如果处理失败，根据returnNull返回对应值; 如果处理成功，返回解密后的字符串</returns>
        public static string AESDecrypt(string encryptStr, bool returnNull)
        {
            string decryptStr = AESDecrypt(encryptStr);
            return returnNull ? decryptStr : (decryptStr ?? string.Empty);
        }
    }
}
