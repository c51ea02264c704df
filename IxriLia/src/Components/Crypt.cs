/*
 * Static text helpers: an MD5 hex digest of a string, a case-insensitive check of a string against
 * such a digest, and UTF-8 base64 encoding and decoding, where both base64 helpers rethrow any
 * failure as a plain Exception carrying only the inner message.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IxriLia.Components
{
    public static class Crypt
    {
        /// <summary>
        /// Bytes come from Encoding.Default, whose code page depends on the runtime and system, so
        /// non-ASCII input can hash differently between machines. Each byte becomes two lowercase
        /// hex digits, giving 32 characters.
        /// </summary>
        public static string getMd5Hash(string input)
        {
            string hash = string.Empty;

            using (MD5 md5Hash = MD5.Create())
            {
                byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));

                StringBuilder sBuilder = new StringBuilder();

                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }

                hash = sBuilder.ToString();
            }
            return hash;
        }

        /// <summary>
        /// OrdinalIgnoreCase makes an uppercase digest match the lowercase one produced by
        /// getMd5Hash.
        /// </summary>
        private static bool verifyMd5Hash(string input, string hash)
        {
            string hashOfInput = getMd5Hash(input);

            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            return comparer.Compare(hashOfInput, hash) == 0;
        }

        /// <summary>
        /// Base64 text becomes bytes, and those bytes are decoded as UTF-8. The original exception
        /// is not attached as InnerException; only its message is appended.
        /// </summary>
        public static string base64Decode(string data)
        {
            try
            {
                var encoder = new UTF8Encoding();
                var utf8Decode = encoder.GetDecoder();

                byte[] todecode_byte = Convert.FromBase64String(data);
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                var result = new String(decoded_char);
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("Error in base64Decode" + e.Message);
            }
        }

        public static string base64Encode(string data)
        {
            try
            {
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
            }
            catch (Exception e)
            {
                throw new Exception("Error in base64Encode" + e.Message);
            }
        }
    }
}
