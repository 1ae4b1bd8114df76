/*
 * Shared helpers: culture-independent number parsing with a fallback value, choosing a delimiter
 * character absent from a string, password-based AES encryption and decryption of strings, and
 * localized message text. languagestring picks one of its five texts from the current UI culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SOLRIDOR_NETstandard
{
    public static class GENERIC
    {
        public static class INTEGER
        {
            public static int strTOint(string s, int err)
            {
                int i;
                // Returns err for null, empty or non-integer text, so each caller chooses its own
                // marker, such as int.MinValue.
                return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : err;
            }
        }
        public static class DOUBLE
        {
            public static double strTOdbl(string s, double err)
            {
                double d;
                // The machine's culture is ignored, so "2.5" always reads as 2.5. A failed parse
                // returns err.
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : err;
            }
        }
        public static class STRING
        {
            /// <summary>sに含まれない区切り文字（文字・数字・★・空白を除く）</summary>
            public static char notHASstring(string s)
            {
                // Scans characters upward from '!' and returns the first one that is
                // punctuation-like and absent from s. For a string without '!', the answer is '!'
                // itself.
                for (char c = '!'; c < char.MaxValue; c++)
                {
                    if (!char.IsLetterOrDigit(c) && !char.IsWhiteSpace(c) && !char.IsControl(c) && !char.IsSurrogate(c)
                        && c != '★' && s.IndexOf(c) < 0)
                    {
                        return c;
                    }
                }
                // Reached only when s contains every candidate character.
                throw new ArgumentException("no character is left for a delimiter");
            }

            //パスワードから鍵を作るAES。暗号文はBase64(salt + IV + 暗号)
            public static string EncryptString(string text, string password)
            {
                // A new random salt on every call makes two encryptions of the same text differ.
                // The salt is stored in the output so that decryption can rebuild the key.
                byte[] salt = new byte[16];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
                using (Aes aes = Aes.Create())
                using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, salt, 10000))
                {
                    // PBKDF2 with 10000 iterations yields a 32-byte key, so AES runs with a
                    // 256-bit key.
                    aes.Key = key.GetBytes(32);
                    aes.GenerateIV();
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ms.Write(salt, 0, salt.Length);
                        ms.Write(aes.IV, 0, aes.IV.Length);
                        // The CryptoStream is disposed before ms.ToArray so that its final padded
                        // block is written into ms first.
                        using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            byte[] plain = Encoding.UTF8.GetBytes(text);
                            cs.Write(plain, 0, plain.Length);
                        }
                        return Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            public static string DecryptString(string cipher, string password)
            {
                // The layout matches EncryptString: bytes 0-15 are the salt, bytes 16-31 the IV,
                // and the rest the ciphertext. The same password and salt give the same key.
                byte[] all = Convert.FromBase64String(cipher);
                using (Aes aes = Aes.Create())
                using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, all.Take(16).ToArray(), 10000))
                {
                    aes.Key = key.GetBytes(32);
                    aes.IV = all.Skip(16).Take(16).ToArray();
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(all, 32, all.Length - 32));
                    }
                }
            }

            public static class LANGUAGE
            {
                public static languagestring このライセンスキーは本機では使用できません()
                {
                    return new languagestring
                    {
                        Japanese = "このライセンスキーは本機では使用できません",
                        English = "This license key cannot be used on this computer",
                        ChineseSimplified = "此许可证密钥不能在本机上使用",
                        ChineseTraditional = "此許可證密鑰不能在本機上使用",
                        Spain = "Esta clave de licencia no se puede usar en este equipo",
                    };
                }
            }
        }
    }

    public class languagestring
    {
        public string Japanese = "";
        public string English = "";
        public string ChineseSimplified = "";
        public string ChineseTraditional = "";
        public string Spain = "";

        public string str()
        {
            string name = CultureInfo.CurrentUICulture.Name;
            // zh-Hant and zh-TW are tested before the general zh prefix, so zh-TW gets the
            // traditional text while zh-CN and zh-HK get the simplified text.
            string text = name.StartsWith("ja") ? Japanese
                : name.StartsWith("es") ? Spain
                : name.StartsWith("zh-Hant") || name.StartsWith("zh-TW") ? ChineseTraditional
                : name.StartsWith("zh") ? ChineseSimplified
                : English;
            // A language whose text is empty falls back to English.
            return string.IsNullOrEmpty(text) ? English : text;
        }
    }
}
