/*
 * Static helpers for AES file encryption and decryption, Unix-epoch milliseconds, HMAC-SHA512
 * signatures, and text output of byte arrays. EncryptToFile and DecryptEmbeddedFile both take
 * their key and IV from GenerateKeys. The decrypt side relies on the provider's default CBC mode
 * and PKCS7 padding, which match the settings used when encrypting, so output from one can be read
 * by the other once the file is embedded as a resource in PUB_oAssembly. Each method logs
 * exceptions and returns a fallback instead of throwing.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using static com.welteno.gallero.AppMain;

namespace com.welteno.gallero
{
    public static class Utilities
    {
        /// <summary>
        /// Creates or overwrites the output file. The usings close in reverse order: disposing the
        /// writer flushes the text into the CryptoStream, which writes the final padded block
        /// before the file closes. A UTF8 StreamWriter also writes a byte-order mark at the start.
        /// </summary>
        public static void EncryptToFile(string sText, string sOutputPath)
        {
            try
            {
                GenerateKeys(out byte[] Key, out byte[] IV);
                if (Key == null) return;

                using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
                {
                    aes.Key = Key;
                    aes.IV = IV;
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.PKCS7;

                    using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    {
                        using (FileStream fileStream = new FileStream(sOutputPath, FileMode.Create, FileAccess.Write))
                        using (CryptoStream cryptoStream = new CryptoStream(fileStream, encryptor, CryptoStreamMode.Write))
                        using (StreamWriter writer = new StreamWriter(cryptoStream, Encoding.UTF8))
                        {
                            writer.Write(sText);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
            }
        }

        /// <summary>
        /// Returns null when the key or PUB_oAssembly is missing, when the resource name is not
        /// found (the thrown exception is caught), or when decryption fails.
        /// </summary>
        public static string DecryptEmbeddedFile(string sResourceName)
        {
            try
            {
                GenerateKeys(out byte[] Key, out byte[] IV);
                if (Key == null || PUB_oAssembly == null) return null;

                using (Stream resourceStream = PUB_oAssembly.GetManifestResourceStream(sResourceName))
                {
                    if (resourceStream == null)
                        throw new FileNotFoundException("Embedded resource not found: " + sResourceName);

                    using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
                    {
                        aes.Key = Key;
                        aes.IV = IV;

                        using (ICryptoTransform decryptor = aes.CreateDecryptor())
                        using (CryptoStream cryptoStream = new CryptoStream(resourceStream, decryptor, CryptoStreamMode.Read))
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            cryptoStream.CopyTo(memoryStream);
                            byte[] byScExeBytes = memoryStream.ToArray();

                            // Removes the byte-order mark that EncryptToFile's UTF8 writer places
                            // before the text.
                            return Encoding.UTF8.GetString(byScExeBytes).TrimStart('\uFEFF'); 
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return null;
            }
        }

        /// <summary>
        /// Fills a 32-byte key and a 16-byte IV from a fixed formula on the loop index, so every
        /// call yields the same values. The IV equals the first 16 key bytes. Both outputs are set
        /// to null first, so a caller sees null if allocation fails.
        /// </summary>
        public static void GenerateKeys(out byte[] oKey, out byte[] oIV)
        {
            oKey = oIV = null;
            try
            {
                oKey = new byte[32];
                oIV = new byte[16];

                for (int i = 0; i < 32; i++)
                {
                    oKey[i] = (byte)(3 * i + 2);
                    if (i < 16) oIV[i] = (byte)(3 * i + 2);
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
            }
        }

        public static long CurrentTimeMillis()
        {
            try
            {
                // Subtracting the UTC epoch from UtcNow gives milliseconds since 1970-01-01 UTC;
                // the cast drops the fraction.
                DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                TimeSpan elapsed = DateTime.UtcNow - epoch;
                return (long)elapsed.TotalMilliseconds;
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return 0;
            }
        }

        /// <summary>
        /// Signs "featurePackageId;vendorId;userId;signatureTime" with the UTF-8 bytes of
        /// vendorKey. For example, P, V, U and 1000 sign the text "P;V;U;1000". The result is a
        /// 64-byte hash, or an empty array when an argument such as vendorKey is null.
        /// </summary>
        public static byte[] ComputeHmac(string vendorId, string vendorKey, string userId, long signatureTime, string featurePackageId)
        {
            try
            {
                string signatureBase = $"{featurePackageId};{vendorId};{userId};{signatureTime}";
                byte[] keyBytes = Encoding.UTF8.GetBytes(vendorKey);
                byte[] dataBytes = Encoding.UTF8.GetBytes(signatureBase);
                using (HMACSHA512 hmac = new HMACSHA512(keyBytes))
                {
                    return hmac.ComputeHash(dataBytes);
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return new byte[0];
            }
        }

        /// <summary>
        /// Writes bytes as decimal values separated by ", " inside brackets, for example "[1, 2,
        /// 3]". Null or empty input gives "[]".
        /// </summary>
        public static string PrintByteArray(byte[] bytes)
        {
            try
            {
                if (bytes == null || bytes.Length == 0)
                    return "[]";

                StringBuilder sb = new StringBuilder();
                sb.Append("[");
                for (int i = 0; i < bytes.Length; i++)
                {
                    sb.Append(bytes[i]);
                    if (i < bytes.Length - 1) sb.Append(", ");
                }
                sb.Append("]");
                return sb.ToString();
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return string.Empty;
            }
        }
    }
}
