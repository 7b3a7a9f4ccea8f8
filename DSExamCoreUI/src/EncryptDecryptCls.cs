/*
 * Encodes and decodes strings in three ways: AES with the key field and a constant IV, giving
 * Base64 text; a per-character code shift whose offset is written as a one-character prefix; and a
 * shift of letters back through their alphabet. Encrypt and Decrypt reverse each other because
 * both build the same key and IV. ShiftDecode reverses ShiftEncode by reading the offset back from
 * the prefix.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace DSExamCoreUI
{
    /// <summary>
    ///  Class to encrypt the plainText and decrypt the Encrypted text
    /// </summary>
    public static class EncryptDecryptCls
    {
        /// <summary>
        /// Its UTF-8 bytes become the AES key in both Encrypt and Decrypt, so their count must be
        /// 16, 24 or 32, or setting Key throws.
        /// </summary>
        private static string key = "KEY_PLACEHOLDER_";

        /// <summary>
        /// Function to Decrypt the message sent in Encrypted Text
        /// </summary>
        /// <param name="cipherText">Encrypted Text to be Decrypted</param>
        /// <returns>Decrypted i.e., Plain Text</returns>
        public static string Decrypt(string cipherText)
        {
            using(Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Encoding.UTF8.GetBytes(key);
                string IV_ = "KJ9ouAbYi2j2gGcL";
                // The IV must encode to exactly 16 UTF-8 bytes, the AES block size, and must match
                // the one built in Encrypt.
                aesAlg.IV = Encoding.UTF8.GetBytes(IV_);

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Text that is not Base64 throws FormatException here. A wrong key or damaged data
                // generally fails as a CryptographicException when the padding is removed during
                // reading.
                using(MemoryStream ms = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    using(CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        using(StreamReader sr = new StreamReader(cs))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to Encrypt the message sent in plainText
        /// </summary>
        /// <param name="plainText">Content to be Encrypted</param>
        /// <returns>Encrypted Text</returns>
        public static string Encrypt(string plainText)
        {
            using(Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Encoding.UTF8.GetBytes(key);
                string IV_ = "KJ9ouAbYi2j2gGcL";
                aesAlg.IV = Encoding.UTF8.GetBytes(IV_);

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using(MemoryStream ms = new MemoryStream())
                {
                    using(CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        // Disposing the writer and then the CryptoStream flushes the data and
                        // writes the final padded block. That is why the Base64 conversion comes
                        // after these using blocks.
                        using(StreamWriter sw = new StreamWriter(cs))
                        {
                            // Null or empty text writes no bytes, yet PKCS7 padding still yields
                            // one 16-byte block, which becomes a 24-character Base64 string.
                            sw.Write(plainText);
                        }
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Appends a random number to the begining of the Encrypted String
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string AddRandomToString(string input)
        {
            if(string.IsNullOrEmpty(input)) return input;
            Random rand = new Random();
            string append;
            int offset;
            // Half the time the prefix is a letter A–Z and the offset is its code (65–90): for
            // example, 'C' shifts 'a' (97) to character 164. Otherwise the prefix is a digit 1–9
            // and the offset is that digit, which is the layout ShiftDecode reads.
            if(rand.Next(2) == 1)
            {
                char c = (char)rand.Next(65, 91);
                append = c.ToString();
                offset = c;
            }
            else
            {
                int c = rand.Next(1, 10);
                append = c.ToString();
                offset = c;
            }
            string result = "";
            foreach(char c in input)
            {
                result += ((char)(c + offset)).ToString();
            }
            return append + result;
        }

        public static string ShiftEncode(string input)
        {
            if(string.IsNullOrEmpty(input)) return input;
            // The offset 1–9 is written as a single digit before the shifted text: for example,
            // offset 3 turns "ab" into "3de".
            int offset = new System.Random().Next(1, 10);
            char shift = (char)(offset + '0');
            StringBuilder sb = new System.Text.StringBuilder(input.Length);
            for(int i = 0; i < input.Length; i++)
            {
                sb.Append((char)(input[i] + offset));
            }
            string result = shift + sb.ToString();
            return result;
        }

        public static string ShiftDecode(string input)
        {
            if(string.IsNullOrEmpty(input)) return input;
            // Only one leading digit is read back, matching the single-digit prefix that
            // ShiftEncode writes.
            int offset = input[0] - '0';
            string shifted = input.Substring(1);
            StringBuilder sb = new System.Text.StringBuilder(shifted.Length);
            for(int i = 0; i < shifted.Length; i++)
            {
                sb.Append((char)(shifted[i] - offset));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Moves each letter back by shift places within its own case, wrapping around: shift 3
        /// maps 'b' to (1 - 3 + 26) % 26 = 24, which is 'y'. The added 26 keeps the % operand
        /// non-negative for shift values from 0 to 26.
        /// </summary>
        public static string StepAlgo(string encryptedText, int shift)
        {
            char[] result = new char[encryptedText.Length];

            for(int i = 0; i < encryptedText.Length; i++)
            {
                char c = encryptedText[i];

                if(char.IsLower(c))
                {
                    result[i] = (char)((c - 'a' - shift + 26) % 26 + 'a');
                }
                else if(char.IsUpper(c))
                {
                    result[i] = (char)((c - 'A' - shift + 26) % 26 + 'A');
                }
                else
                {
                    result[i] = c; // Keep non-alphabetic characters unchanged
                }
            }

            return new string(result);
        }
    }
}
