/*
 * Reversibly disguises strings. Encrypt puts onceKey in front of the text, Base64-encodes the
 * UTF-8 bytes, then swaps a leading "Ys" pair and the '=' padding for marker text. Decrypt undoes
 * those swaps, decodes the Base64 and strips onceKey, and returns an empty string if anything
 * throws. DecryptToInt relies on Decrypt and CheckingNumber, so input that cannot be read or is
 * not a number becomes 0.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace GameSecurity
{
    public class StrConvert
    {
        public const String onceKey = "$2*%&^";

        public String Encrypt(String textToEncrypt)
        {
            var data = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(onceKey + textToEncrypt));

            string data2 = data.Substring(0, 2);
            // When the text starts with "Ys", Replace swaps that pair (and any later "Ys") for
            // "0". Decrypt maps a leading "0" back to "Ys".
            if (data2 == "Ys")
            {
                data = data.Replace(data2, "0");
            }
            // Padding only appears at the end. A one-byte remainder gives "==", which becomes
            // "uE-". A two-byte remainder gives one "=", which fails the first test, passes the
            // Contains test and becomes "kY-".
            data2 = data.Substring(data.Length - 2, 2);
            if (data2 == "==")
                data = data.Replace(data2, "uE-");
            if (data2.Contains("="))
            {
                data = data.Replace("=", "kY-");
            }
            return data;
        }

        public String Decrypt(String textToDecrypt)
        {
            string data = string.Empty;
            try
            {
                // Null input, input shorter than three characters and invalid Base64 all throw.
                // The catch below turns each of these into an empty result.
                string data2 = textToDecrypt.Substring(0, 1);
                if (data2 == "0")
                {
                    textToDecrypt = "Ys" + textToDecrypt.Substring(1, textToDecrypt.Length - 1);
                }
                data2 = textToDecrypt.Substring(textToDecrypt.Length - 3, 3);
                if (data2 == "uE-")
                    textToDecrypt = textToDecrypt.Replace(data2, "==");
                if (data2.Contains("kY-"))
                {
                    textToDecrypt = textToDecrypt.Replace("kY-", "=");
                }
                data = Encoding.UTF8.GetString(Convert.FromBase64String(textToDecrypt)).Replace(onceKey, string.Empty);
            }
            catch (System.Exception ex)
            {
                Debug.Log("Error: " + ex.Message);
                data = string.Empty;
            }
            return data;
        }

        /// <summary>
        /// Returns 0 both for a string that cannot be decoded and for decoded text that is not an
        /// Int32.
        /// </summary>
        public Int32 DecryptToInt(String textToDecrypt)
        {
            var data = Decrypt(textToDecrypt);
            if (!CheckingNumber(data))
                return 0;
            return Int32.Parse(data);
        }

        public bool CheckingNumber(string str)
        {
            int number;
            return int.TryParse(str, out number);
        }
    }
}
