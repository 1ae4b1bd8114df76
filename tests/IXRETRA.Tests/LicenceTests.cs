/*
 * Round-trips licence texts through RSA key containers that each test instance creates under
 * random names and deletes in Dispose. An order code is written with the vendor public key and
 * read back with the vendor private key; a licence key is read back with the user private key. A
 * wrong private key, a missing wrapping or a missing file gives false or the err value.
 * GenericTests in the same file check the delimiter pick, password encryption and the
 * languagestring culture fallback.
 */
using System;
using System.IO;
using Xunit;

namespace IXRETRA.Tests
{
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own three containers.
        /// </summary>
        readonly string vendor = "vendor-" + Guid.NewGuid().ToString("N");
        readonly string user = "user-" + Guid.NewGuid().ToString("N");
        readonly string other = "other-" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Asking the same container twice gives the two halves of one key pair, which the round
        /// trips rely on.
        /// </summary>
        string Key(string container, bool ispublic)
        {
            return WPF_GENERIC.STRING.RSA.CreateKey(container, ispublic);
        }

        public void Dispose()
        {
            // Runs after each test so no key container outlives it.
            foreach (string container in new[] { vendor, user, other }) WPF_GENERIC.STRING.RSA.DeleteKeys(container);
        }

        [Fact]
        public void Ordercode_is_read_back_with_the_vendor_private_key()
        {
            string user_publickey = Key(user, true), pcid = "PC-0123456789", ordercode = "";
            // true writes: the user public key and pcid go in by ref and ordercode comes out.
            Assert.True(WPF_GENERIC.LICENCE.ORDERCODE.ordercode(true, Key(vendor, true), "", ref user_publickey, ref pcid, ref ordercode));
            // The code is wrapped in ★ at both ends.
            Assert.StartsWith("★", ordercode);
            Assert.EndsWith("★", ordercode);

            string read_publickey = "", read_pcid = "";
            // false reads: the ref strings are filled from the decrypted code.
            Assert.True(WPF_GENERIC.LICENCE.ORDERCODE.ordercode(false, "", Key(vendor, false), ref read_publickey, ref read_pcid, ref ordercode));
            Assert.Equal(user_publickey, read_publickey);
            Assert.Equal(pcid, read_pcid);

            string unwrapped = ordercode.Trim('★');
            // Without the ★ wrapping, reading fails.
            Assert.False(WPF_GENERIC.LICENCE.ORDERCODE.ordercode(false, "", Key(vendor, false), ref read_publickey, ref read_pcid, ref unwrapped));
        }

        [Fact]
        public void Licensekey_is_read_back_with_the_user_private_key_only()
        {
            string publickey = Key(user, true), pcid = "PC-0123456789", licencekey = "";
            DateTime start = new DateTime(2026, 4, 1, 0, 0, 0), goal = new DateTime(2027, 3, 31, 23, 59, 59);
            int usedays = 365;
            // The user's public key is the one embedded; the empty string takes the place of a key
            // here.
            Assert.True(WPF_GENERIC.LICENCE.LICENCEKEY.licensekey(true, "", ref publickey, ref pcid, ref start, ref goal, ref usedays, ref licencekey));

            // A copy is kept because the read call below takes licencekey by ref.
            string other_key = licencekey, read_publickey = "", read_pcid = "";
            DateTime read_start = DateTime.MinValue, read_goal = DateTime.MinValue;
            int read_usedays = 0;
            Assert.True(WPF_GENERIC.LICENCE.LICENCEKEY.licensekey(false, Key(user, false),
                ref read_publickey, ref read_pcid, ref read_start, ref read_goal, ref read_usedays, ref licencekey));
            Assert.Equal(start, read_start);
            Assert.Equal(goal, read_goal);
            Assert.Equal(365, read_usedays);
            Assert.Equal(pcid, read_pcid);
            Assert.Equal(publickey, read_publickey);

            // Another user's private key cannot read the key, so the call returns false.
            Assert.False(WPF_GENERIC.LICENCE.LICENCEKEY.licensekey(false, Key(other, false),
                ref read_publickey, ref read_pcid, ref read_start, ref read_goal, ref read_usedays, ref other_key));
        }

        [Fact]
        public void Rsa_carries_a_Japanese_text_longer_than_one_block()
        {
            // Twenty repeats make the text longer than one RSA block, so Encrypt must work over
            // several blocks.
            string text = string.Concat(System.Linq.Enumerable.Repeat("日本人の食事摂取基準（２０１５年版）", 20));
            string cipher = WPF_GENERIC.STRING.RSA.Encrypt(Key(user, true), text, "");
            Assert.NotEqual("", cipher);
            Assert.Equal(text, WPF_GENERIC.STRING.RSA.Decrypt(cipher, Key(user, false), "err"));
            // Decrypting with the wrong private key gives the err text.
            Assert.Equal("err", WPF_GENERIC.STRING.RSA.Decrypt(cipher, Key(other, false), "err"));
        }

        [Fact]
        public void File_text_is_written_and_read_back()
        {
            string path = Path.Combine(Central.Path, "text.txt");
            WPF_GENERIC.VOID.textTOfile(path, "栄養\r\nkcal");
            Assert.Equal("栄養\r\nkcal", WPF_GENERIC.STRING.fileTOtext(path, "err"));
            // A missing file gives the err text.
            Assert.Equal("err", WPF_GENERIC.STRING.fileTOtext(path + ".missing", "err"));
        }
    }
}

namespace IXRETRA.Tests
{
    using System.Globalization;
    using SOLRIDOR_NETstandard;

    public class GenericTests
    {
        [Fact]
        public void NotHASstring_gives_a_delimiter_that_is_not_in_the_text()
        {
            // The text holds ★ and every printable ASCII punctuation mark, so the pick must be
            // some other non-letter, non-digit character.
            string text = "★!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~abcＡＢＣ０１２あいう";
            char c = GENERIC.STRING.notHASstring(text);
            Assert.DoesNotContain(c, text);
            Assert.False(char.IsLetterOrDigit(c));
            Assert.NotEqual('★', GENERIC.STRING.notHASstring(""));
        }

        [Fact]
        public void DecryptString_gives_the_text_back_with_its_password_only()
        {
            // The empty text must round-trip too.
            foreach (string text in new[] { "", "ライセンス key 365" })
            {
                string cipher = GENERIC.STRING.EncryptString(text, "password");
                Assert.Equal(text, GENERIC.STRING.DecryptString(cipher, "password"));
                string other;
                // A wrong password either throws or gives other text; both count as a failure to
                // read.
                try { other = GENERIC.STRING.DecryptString(cipher, "passwore"); }
                catch (System.Security.Cryptography.CryptographicException) { other = null; }
                Assert.NotEqual(text, other);
            }
        }

        [Fact]
        public void Languagestring_follows_the_UI_culture_and_falls_back_to_English()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            // Spain is empty, so es-ES falls back to English just as fr-FR does.
            languagestring text = new languagestring { Japanese = "日", English = "en", ChineseSimplified = "简", ChineseTraditional = "繁", Spain = "" };
            try
            {
                foreach (string[] c in new[] { new[] { "ja-JP", "日" }, new[] { "zh-CN", "简" }, new[] { "zh-TW", "繁" }, new[] { "es-ES", "en" }, new[] { "fr-FR", "en" } })
                {
                    CultureInfo.CurrentUICulture = new CultureInfo(c[0]);
                    Assert.Equal(c[1], text.str());
                }
            }
            finally
            {
                // The culture is restored so later tests on this thread see the original.
                CultureInfo.CurrentUICulture = culture;
            }
        }
    }
}
