/*
 * Decides between full and demo mode by comparing the configured key with an MD5 digest built from
 * the configured user ID. IsDemoVersion is the negation of IsKeyValidated, which reads
 * ConfigManager and hashes again on every access.
 */
using System.Text;
using CyneRa;
using System.Security.Cryptography;

namespace Seldalia
{
    internal class KeyValidator
    {
        public static bool IsDemoVersion
        {
            get
            {
                return (!IsKeyValidated);
            }
        }

        public static bool IsKeyValidated
        {
            get
            {
                bool IsEnabled = false;

                ConfigManager Cm = ConfigManager.Instance;
                string UserID = Cm.ApplicationUserID.ToString().ToUpper();

                string Key = ConfigManager.Instance.ApplicationKey.ToString().ToUpper();

                UTF8Encoding Encoder = new UTF8Encoding();
                byte[] ByteSource = Encoder.GetBytes(UserID + "LICENSE-SALT-PLACEHOLDER");
                MD5CryptoServiceProvider Provider = new MD5CryptoServiceProvider();
                byte[] Hash = Provider.ComputeHash(ByteSource);
                string Result = GetHex(Hash);
                // Both sides are upper-cased, so the key matches in any letter case, but it must
                // be the exact 32-character hex form.
                if (Result == Key)
                {
                    IsEnabled = true;
                }
                return IsEnabled;

            }

        }

        private static string GetHex(byte[] hash)
        {
            string result = "";
            for (int n = 0; n < hash.Length; n++)
            {
                string v = System.Convert.ToString(hash[n], 16);
                // Base-16 conversion drops a leading zero, so byte 10 gives "a", which is padded
                // here to "0A".
                if (v.Length < 2)
                {
                    v = "0" + v;
                }
                result += v.ToUpper();
            }
            return result;
        }

    }
}
