/*
 * Offers several unrelated AES/Rijndael encrypt and decrypt routines that differ mainly in how key
 * and IV are derived. The byte-array pair hashes the fixed pas text with MD5 and uses a new
 * 16-byte array as IV. The settings pair hashes the Key and IV strings from
 * ReferenceKey.keysValue. The string pair uses a caller-supplied key's UTF-8 bytes directly. The
 * API routines build key and IV text by choosing characters from fixed charsets, using the digits
 * after the last dash of a token.
 */
using MelleTia.Classes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace MelleTia
{
    public class Crypto
    {
        private static string pas = "Cloud&Cloud";
        /// <summary>
        /// These initializers run once, when Crypto is first used, so a later change to
        /// ReferenceKey.keysValue is not seen here.
        /// </summary>
        public static string Token = ReferenceKey.keysValue.Token;
        public static string Key = ReferenceKey.keysValue.Key;
        public static string IV = ReferenceKey.keysValue.IV;

        public static byte[] Encrypt(byte[] plainText)
        {
            RijndaelManaged cipher = new RijndaelManaged();
            // 128 bits matches the 16-byte MD5 hash that GetMD5 returns.
            cipher.KeySize = 128;
            cipher.BlockSize = 128;
            cipher.Mode = CipherMode.CBC;
            // PKCS7 always adds 1 to 16 bytes, so a 20-byte input encrypts to 32 bytes and a
            // 32-byte input to 48.
            cipher.Padding = PaddingMode.PKCS7;
            ICryptoTransform transform;
            byte[] key = GetMD5(pas);
            //Create encryptor from cipher
            transform = cipher.CreateEncryptor(key, new byte[16]);
            //transform plaintext to ciphered bytes
            byte[] cipheredText = transform.TransformFinalBlock(plainText, 0, plainText.Length);
            return cipheredText;
        }

        public static byte[] Decrypttext(byte[] encryptedData)
        {
            RijndaelManaged cipher = new RijndaelManaged();
            cipher.KeySize = 128;
            cipher.BlockSize = 128;
            cipher.Mode = CipherMode.CBC;
            // With Zeros padding the decryptor strips nothing, so the result is as long as the
            // input, which must be a multiple of 16 bytes.
            cipher.Padding = PaddingMode.Zeros;
            ICryptoTransform transform;
            byte[] key = GetMD5(pas);
            transform = cipher.CreateDecryptor(key, new byte[16]);
            byte[] plainTextBytes = transform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);
            return plainTextBytes;
        }
        /// <summary>
        /// The key's UTF-8 bytes must be 16, 24 or 32 long, or assigning aes.Key throws.
        /// </summary>
        public static string EncryptString(string plainText, string key)
        {
            byte[] iv = new byte[16];
            byte[] array;

            // Aes.Create defaults to CBC with PKCS7 padding, and DecryptString relies on the same
            // defaults.
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(plainText);
                        }

                        // Read only after the StreamWriter is disposed, because disposing it
                        // flushes and closes the CryptoStream, which writes the final padded
                        // block; ToArray still works on the closed MemoryStream.
                        array = memoryStream.ToArray();
                    }
                }
            }

            return Convert.ToBase64String(array);
        }
        /// <summary>
        /// The key comes first here, the reverse of EncryptString's argument order. A cipherText
        /// that is not valid Base64 throws before any decryption.
        /// </summary>
        public static string DecryptString(string key, string cipherText)
        {
            byte[] iv = new byte[16];
            byte[] buffer = Convert.FromBase64String(cipherText);

            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (MemoryStream memoryStream = new MemoryStream(buffer))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(cryptoStream))
                        {
                            return streamReader.ReadToEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty array or empty Key or IV raises the same ArgumentNullException as null.
        /// </summary>
        public static string Decrypt(byte[] cipherText)
        {
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            string plaintext = "";

            using (Rijndael rijAlg = Rijndael.Create())
            {
                // Hashing gives 16 bytes whatever the length of the Key and IV text, so any
                // non-empty strings form a valid 128-bit key and IV.
                rijAlg.Key = GetMD5(Key);
                rijAlg.IV = GetMD5(IV);
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor,CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // StreamReader falls back to UTF-8 when it finds no byte-order mark,
                            // which matches the UTF-8 bytes that Encrypt(string) encrypts.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }

        /// <summary>
        /// The reverse of Decrypt(byte[]), with the same key and IV, so Decrypt reads back what this
        /// writes (Settings.Save and Settings.Load).
        /// </summary>
        public static byte[] Encrypt(string plainText)
        {
            using (Rijndael rijAlg = Rijndael.Create())
            {
                rijAlg.Key = GetMD5(Key);
                rijAlg.IV = GetMD5(IV);
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);
                byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                return encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
            }
        }

        public static string Decrypt_API_Data(string data)
        {
            RijndaelManaged cipher = new RijndaelManaged();
            cipher.Mode = CipherMode.CBC;
            cipher.KeySize = 128;
            cipher.BlockSize = 128;
            // The derived text must encode to a valid key length, and the IV to exactly 16 bytes,
            // so the digit part of Token needs one digit per character of output.
            cipher.Key = System.Text.Encoding.UTF8.GetBytes(GetKeyText(Token));
            cipher.IV = System.Text.Encoding.UTF8.GetBytes(GetIVText(Token));
            ICryptoTransform transform = cipher.CreateDecryptor();
            byte[] _data = Convert.FromBase64String(data);
            // RijndaelManaged keeps its default PKCS7 padding, so this removes the padding that
            // Encrypt_API_Data added.
            byte[] final = transform.TransformFinalBlock(_data, 0, _data.Length);
            return System.Text.Encoding.UTF8.GetString(final);
        }
        public static string Encrypt_API_Data(string data)
        {
            RijndaelManaged cipher = new RijndaelManaged();
            cipher.Mode = CipherMode.CBC;
            cipher.KeySize = 128;
            cipher.BlockSize = 128;
            cipher.Key = System.Text.Encoding.UTF8.GetBytes(GetKeyText(Token));
            cipher.IV = System.Text.Encoding.UTF8.GetBytes(GetIVText(Token));
            ICryptoTransform transform = cipher.CreateEncryptor();
            byte[] _data = System.Text.Encoding.UTF8.GetBytes(data);
            byte[] final = transform.TransformFinalBlock(_data, 0, _data.Length);
            return Convert.ToBase64String(final);
        }

        public static string Encrypt_API_Data_New_Token(string data)
        {
            // Unlike Token, new_Token is read on each call, so it reflects its value at that
            // moment.
            string ct = ReferenceKey.keysValue.new_Token;
            RijndaelManaged cipher = new RijndaelManaged();
            cipher.Mode = CipherMode.CBC;
            cipher.KeySize = 128;
            cipher.BlockSize = 128;
            cipher.Key = Encoding.UTF8.GetBytes(GetKeyText(ct));
            cipher.IV = Encoding.UTF8.GetBytes(GetIVText(ct));
            ICryptoTransform transform = cipher.CreateEncryptor();
            byte[] _data = Encoding.UTF8.GetBytes(data);
            byte[] final = transform.TransformFinalBlock(_data, 0, _data.Length);
            return Convert.ToBase64String(final);
        }

        private static byte[] GetMD5(string pas)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(pas);
            // MD5 always returns 16 bytes, whatever the length of the input.
            return md5.ComputeHash(bytes);
        }
        private static string GetKeyText(string token)
        {
            string source = "KEY_CHARSET_PLACEHOLDER";
            return PickByDigits(source, token);
        }
        private static string GetIVText(string token)
        {
            string source = "IV_CHARSET_PLACEHOLDER";
            return PickByDigits(source, token);
        }
        /// <summary>
        /// For the token "ab-cd-0312" the last part is "0312", so the result is the source
        /// characters at indices 0, 3, 1 and 2, in that order.
        /// </summary>
        private static string PickByDigits(string source, string token)
        {
            char[] sourceChars = source.ToCharArray();
            // A token without a dash has no split point, so the whole token is used.
            string lastPart = token.Split('-').Last();
            List<char> result = new List<char>();
            foreach (char digit in lastPart.ToCharArray())
            {
                // A non-digit character makes Convert.ToInt32 throw FormatException. Each digit is
                // 0 to 9, so only the first ten source characters can be picked, and a shorter
                // source throws IndexOutOfRangeException.
                int index = Convert.ToInt32(digit.ToString());
                result.Add(sourceChars[index]);
            }
            return new string(result.ToArray());
        }
    }
}
