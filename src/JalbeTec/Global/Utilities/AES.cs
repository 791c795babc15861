/*
 * Encrypts and decrypts text with AES in CBC mode with PKCS7 padding, and passes ciphertext around
 * as Base64. Both methods derive the key and IV the same way from the passphrase, so text
 * encrypted here decrypts only with the same passphrase. Any exception makes either method return
 * an empty string rather than throw.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace JalbeTec.Global.Utilities
{
    public static class AES
    {
        public static string Encrypt(string textData, string Encryptionkey)
        {
            try
            {
                RijndaelManaged aesEncryption = new RijndaelManaged();

                aesEncryption.Mode = CipherMode.CBC;
                aesEncryption.Padding = PaddingMode.PKCS7;
                aesEncryption.KeySize = 8 * 32;
                aesEncryption.BlockSize = 8 * 16;

                // The passphrase's UTF-8 bytes are cut or zero-padded to 16 bytes. A 5-byte
                // passphrase keeps its 5 bytes followed by 11 zeros, and a 20-byte one loses its
                // last 4, so passphrases that share their first 16 bytes give the same key.
                byte[] keybytes = Encoding.UTF8.GetBytes(Encryptionkey);
                byte[] paddedKeyBytes = new byte[16];
                int len = keybytes.Length;

                if (len > paddedKeyBytes.Length)
                {
                    len = paddedKeyBytes.Length;
                }

                Array.Copy(keybytes, paddedKeyBytes, len);

                aesEncryption.Key = paddedKeyBytes;
                aesEncryption.IV = paddedKeyBytes;
                ICryptoTransform crypto = aesEncryption.CreateEncryptor();
                byte[] plaintextbytes = Encoding.UTF8.GetBytes(textData);
                return Convert.ToBase64String(crypto.TransformFinalBlock(plaintextbytes, 0, plaintextbytes.Length));
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }

        public static string Decrypt(string EncryptedText, string Encryptionkey)
        {

            try
            {
                RijndaelManaged rijndaelCipher = new RijndaelManaged();


                rijndaelCipher.Mode = CipherMode.CBC;
                rijndaelCipher.Padding = PaddingMode.PKCS7;

                rijndaelCipher.KeySize = 8 * 32;
                rijndaelCipher.BlockSize = 8 * 16;
                // Input that is not valid Base64, or whose padding does not check out under the
                // derived key, throws and so yields an empty string.
                byte[] encryptedData = Convert.FromBase64String(EncryptedText);
                byte[] keybytes = Encoding.UTF8.GetBytes(Encryptionkey);
                byte[] paddedKeyBytes = new byte[16];
                int len = keybytes.Length;

                if (len > paddedKeyBytes.Length)
                {
                    len = paddedKeyBytes.Length;
                }

                Array.Copy(keybytes, paddedKeyBytes, len);

                rijndaelCipher.Key = paddedKeyBytes;
                rijndaelCipher.IV = paddedKeyBytes;
                ICryptoTransform transform = rijndaelCipher.CreateDecryptor();
                byte[] plainText = transform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);

                return Encoding.UTF8.GetString(plainText);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }

}
