/*
 * Provides the program's shared cryptographic helpers: PBKDF2 key derivation from a password and
 * salt, Rijndael encryption and decryption in CBC mode with ISO10126 padding, salted SHA-256
 * hashing, byte-array wiping and byte-array comparison. One hash object, one symmetric algorithm
 * object and one random generator are built once in the static constructor and shared by every
 * call. A typical round trip derives a key with a random salt, encrypts with a fresh IV, and keeps
 * salt and IV beside the ciphertext. Decryption then re-derives the key from the stored salt and
 * passes the stored IV back in. Key arrays can afterwards be wiped with ClearByteArray.
 */
namespace SecureDataOrganizerApp
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// A static class that holds methods that are used commonly for all encryption activities.
    /// Examples include: hashing, password derivers, encryptors and decryptors.
    /// </summary>
    static class EncryptionManager
    {
        #region CONSTANTS

        /// <summary>
        /// The default size in bytes that the randomly generated "check-sum" saltBytes will be.
        /// </summary>
        public const int SALT_SIZE_BYTES = 16;

        /// <summary>
        /// The specified size in bytes for the AES Encryption Key to be.
        /// </summary>
        public const int RIJNDAEL_KEYSIZE_BYTES = 32;

        /// <summary>
        /// The specified size in bytes for the AES Initialization Vector to be.
        /// </summary>
        public const int IV_SIZE_BYTES = 16;

        #endregion CONSTANTS

        #region FIELDS

        /// <summary>
        /// The CipherMode used for the symmetric encryption.
        /// </summary>
        private const CipherMode CIPHER_MODE = CipherMode.CBC;

        /// <summary>
        /// The PaddingMode used for the symmetric encryption.
        /// </summary>
        private const PaddingMode PADDING_MODE = PaddingMode.ISO10126;

        /// <summary>
        /// 1,000 iterations will be used as they follow the RFC2898 recommendation.
        ///      see: The 2000 RFC2898 recommendation of 1,000 iterations 
        ///          http://www.faqs.org/rfcs/rfc2898.html
        /// </summary>
        private const int NUM_RFC2898_ITERATIONS = 1000;

        /// <summary>
        /// A static instance of the hash algorithm class so as to re-use it and not incur heavy processing.
        /// </summary>
        private static readonly HashAlgorithm m_hashAlgorithm;

        /// <summary>
        /// A static instance of the symmetric algorithm class so as to re-use it and not incur heavy processing.
        /// </summary>
        private static readonly SymmetricAlgorithm m_symmetricAlgorithm;

        /// <summary>
        /// A static instance of the cryptographic random number generator class so as to re-use it and not incur heavy processing.
        /// </summary>
        private static readonly RNGCryptoServiceProvider m_cryptoRandomNumberGenerator;

        #endregion FIELDS
        #region CONSTRUCTOR

        /// <summary>
        /// A constructor that creates static instances of the symetric algorithm and prng needed for efficient operation.
        /// </summary>
        static EncryptionManager()
        {
            // SHA-256 always yields 32-byte digests, so every HashData overload returns 32 bytes
            // whatever the length of the salt or data.
            m_hashAlgorithm = new SHA256Managed();
            m_symmetricAlgorithm = new RijndaelManaged();
            m_cryptoRandomNumberGenerator = new RNGCryptoServiceProvider();

            // Mode and padding are set once here on the shared instance and apply to every
            // EncryptData and DecryptData call. Ciphertext produced with these settings can only
            // be read back with the same ones.
            m_symmetricAlgorithm.Mode = CIPHER_MODE;
            m_symmetricAlgorithm.Padding = PADDING_MODE;
        }

        #endregion CONSTRUCTOR

        #region PUBLIC_METHODS

        /// <summary>
        /// The body is empty; calling it makes the runtime run the static constructor first, so the
        /// algorithm objects are built at a moment the caller chooses rather than on the first
        /// cryptographic call.
        /// </summary>
        public static void STATIC_INITIALIZER()
        {
        }

        /// <summary>
        /// Derive numBytesToDeriveForKey bytes of key from passwordBytes using a derived salt of numBytesForSalt bytes.
        /// Returns the derived key and salt in randomSaltBytes.
        /// </summary>
        /// <param name="passwordBytes">Password Bytes.</param>
        /// <param name="numBytesToDeriveForKey">Bytes number to derive for the encryption key.</param>
        /// <param name="numBytesForSalt">Bytes number to derive for the initialization salt.</param>
        /// <param name="randomSaltBytes">Random generated the checksum salt.</param>
        /// <returns>Returns Derived bytes.</returns>
        public static byte[] DerivePasswordBytesWithRandomSalt(byte[] passwordBytes, int numBytesToDeriveForKey, int numBytesForSalt, out byte[] randomSaltBytes)
        {
            // The salt is new and random on every call, so the same password gives a different key
            // each time. The caller must keep the returned salt to rebuild this key later through
            // DerivePasswordBytesWithSpecifiedSalt.
            randomSaltBytes = GenerateRandomSaltBytes(numBytesForSalt);
            return DerivePasswordBytesWithSpecifiedSalt(passwordBytes, numBytesToDeriveForKey, randomSaltBytes);
        }

        /// <summary>
        /// Will use the Cryptographic PRNG to randomly generate a set of bytes that are useful for salt, init vector and key's.
        /// </summary>
        /// <param name="numSaltBytes">Specified number of bytes to generate.</param>
        /// <returns>returns byte array of numSaltBytes size.</returns>
        public static byte[] GenerateRandomSaltBytes(int numSaltBytes)
        {
            byte[] selectedBytes = new byte[numSaltBytes];
            // GetNonZeroBytes fills every position with a random value from 1 to 255, so no byte
            // of a salt, key or IV made here is ever zero. A count of zero returns an empty array;
            // a negative count fails when the array is allocated.
            m_cryptoRandomNumberGenerator.GetNonZeroBytes(selectedBytes);
            return selectedBytes;
        }

        /// <summary>
        /// The primary method for deriving bytes. This one is used when the salt is already determined.
        /// </summary>
        /// <param name="passwordBytes">Password bytes.</param>
        /// <param name="numBytesToDeriveForKey">Bytes number to derive for the encryption key.</param>
        /// <param name="specifiedSaltBytes">Bytes number to derive for the initialization salt.</param>
        /// <returns>Derived data.</returns>
        public static byte[] DerivePasswordBytesWithSpecifiedSalt(byte[] passwordBytes, int numBytesToDeriveForKey, byte[] specifiedSaltBytes)
        {
            // The iteration count is fixed here, so a key is reproducible only with the same
            // password, salt and NUM_RFC2898_ITERATIONS value. Data encrypted under one count
            // cannot be decrypted with a key derived under another.
            return doGetPasswordDerivedBytes(passwordBytes, numBytesToDeriveForKey, specifiedSaltBytes, NUM_RFC2898_ITERATIONS);
        }

        /// <summary>
        /// Derives the key bytes from the password and salt using PBKDF2 (RFC2898).
        /// </summary>
        /// <param name="passwordBytes">Password bytes.</param>
        /// <param name="numBytesToDeriveForKey">Bytes number to derive for the encryption key.</param>
        /// <param name="saltBytes">Salt bytes.</param>
        /// <param name="numIterations">Number of iterations.</param>
        /// <returns>Derived data.</returns>
        private static byte[] doGetPasswordDerivedBytes(byte[] passwordBytes, int numBytesToDeriveForKey, byte[] saltBytes, int numIterations)
        {
            // This constructor uses HMAC-SHA1 as the PBKDF2 function, and identical password, salt
            // and count always produce identical bytes. It throws if the salt is shorter than 8
            // bytes.
            Rfc2898DeriveBytes passwordDeriver = new Rfc2898DeriveBytes(passwordBytes, saltBytes, numIterations);
            byte[] derivedBytes = passwordDeriver.GetBytes(numBytesToDeriveForKey);
            // Reset only restarts the deriver's internal output stream; derivedBytes is already a
            // separate array and keeps its contents.
            passwordDeriver.Reset();
            return derivedBytes;
        }

        /// <summary>
        /// Decrypt the specified encrypted bytes with the specified derived key
        /// and initialization vector.
        /// </summary>
        /// <param name="encryptedData">Bytes Encrypted data.</param>
        /// <param name="derivedKeyBytes">Bytes Derived key.</param>
        /// <param name="specifiedIvBytes">Bytes Specified initial value.</param>
        /// <returns>Bytes Decrypted data.</returns>
        public static byte[] DecryptData(byte[] encryptedData, byte[] derivedKeyBytes, byte[] specifiedIvBytes)
        {
            // The shared instance is cleared before use, and the key and IV are passed straight to
            // CreateDecryptor, so no key left from an earlier call takes part.
            m_symmetricAlgorithm.Clear();
            ICryptoTransform cryptoTransform = m_symmetricAlgorithm.CreateDecryptor(derivedKeyBytes, specifiedIvBytes);
            MemoryStream memoryStreamToCrypt = new MemoryStream(encryptedData);
            CryptoStream cryptoStream = new CryptoStream(memoryStreamToCrypt, cryptoTransform, CryptoStreamMode.Read);
            // Sizing the buffer to the ciphertext length is enough because stripping padding only
            // shrinks the data. For example, the 32 ciphertext bytes of a 20-byte plaintext
            // decrypt into this 32-byte buffer, and the loop counts 20.
            byte[] decryptedData = new byte[encryptedData.Length];
            // A read may return fewer bytes than asked for, so reads go on until the stream ends.
            int decryptedByteCount = 0;
            int readByteCount;
            // A wrong key, wrong IV or altered ciphertext can surface here as a
            // CryptographicException when the padding is checked at the end of the stream.
            while ((readByteCount = cryptoStream.Read(decryptedData, decryptedByteCount, decryptedData.Length - decryptedByteCount)) > 0)
            {
                decryptedByteCount += readByteCount;
            }
            cryptoStream.Close();
            memoryStreamToCrypt.Close();
            m_symmetricAlgorithm.Clear();
            // Only the counted bytes are copied, dropping the unused tail of the oversized buffer.
            byte[] finalBytes = new byte[decryptedByteCount];
            Array.Copy(decryptedData, 0, finalBytes, 0, finalBytes.Length);
            return finalBytes;
        }

        /// <summary>
        /// Use Rijndael to encrypt the input data.
        /// </summary>
        /// <param name="dataToBeEncrypted">Bytes Input data.</param>
        /// <param name="derivedKeyBytes">Bytes Derived key.</param>
        /// <param name="randomIvBytes">Bytes Output initial value.</param>
        /// <returns>Bytes Cipher encrypted data.</returns>
        public static byte[] EncryptData(byte[] dataToBeEncrypted, byte[] derivedKeyBytes, out byte[] randomIvBytes)
        {
            m_symmetricAlgorithm.Clear();
            // A new random IV of one 16-byte block is made for every encryption, so encrypting the
            // same data twice with the same key gives different ciphertext. The caller must store
            // the IV and pass it to DecryptData.
            m_symmetricAlgorithm.GenerateIV();
            randomIvBytes = m_symmetricAlgorithm.IV;
            ICryptoTransform cryptoTransform = m_symmetricAlgorithm.CreateEncryptor(derivedKeyBytes, randomIvBytes);
            MemoryStream memoryStreamToCrypt = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStreamToCrypt, cryptoTransform, CryptoStreamMode.Write);
            cryptoStream.Write(dataToBeEncrypted, 0, dataToBeEncrypted.Length);
            // FlushFinalBlock writes the padded last block. ISO10126 always adds padding, so the
            // output length is the input rounded up to the next multiple of 16, with a whole extra
            // block when the input is already aligned: 20 bytes give 32, and 32 bytes give 48.
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            // MemoryStream.ToArray still works after the stream is closed, so the ciphertext is
            // read out only after everything has been flushed through.
            byte[] finalEncryptedBytes = memoryStreamToCrypt.ToArray();
            memoryStreamToCrypt.Close();
            m_symmetricAlgorithm.Clear();
            return finalEncryptedBytes;
        }

        /// <summary>
        /// A convenience method that returns a hashed version of the specified data without salt.
        /// </summary>
        /// <param name="dataToBeHashed">Bytes Data to hash on.</param>
        /// <returns>Hashed data.</returns>
        public static byte[] HashData(byte[] dataToBeHashed)
        {
            // An empty salt makes the result the plain SHA-256 digest of the data.
            return HashData(new byte[0], dataToBeHashed);
        }

        /// <summary>
        /// A convenience method that returns a hashed version of the specified data without salt.
        /// </summary>
        /// <param name="stringDataToBeHashed">Data in string format to be hashed.</param>
        /// <returns>Hashed data.</returns>
        public static byte[] HashData(string stringDataToBeHashed)
        {
            return HashData(new byte[0], stringDataToBeHashed);
        }

        /// <summary>
        /// A method that will hash the provided data string with the provided salt
        /// by converting the string into a byte[] and passing to the byte[] hash method
        /// to return the hashed byte contents.
        /// </summary>
        /// <param name="saltBytes">Bytes Salt.</param>
        /// <param name="stringDataToBeHashed">String Data to hash.</param>
        /// <returns>Bytes Hashed data.</returns>
        public static byte[] HashData(byte[] saltBytes, string stringDataToBeHashed)
        {
            // The string is turned into bytes by StringBytesConversionManager, so a stored hash
            // matches later only if the same conversion is used both times.
            byte[] data = StringBytesConversionManager.convertStringToByteArray(stringDataToBeHashed);
            return HashData(saltBytes, data);
        }

        /// <summary>
        /// A method that will hash the provided data using SHA256.
        /// </summary>
        /// <param name="saltBytes">Bytes Ideally a randomly generated 128bit number.</param>
        /// <param name="dataToBeHashed">Bytes Data to hash.</param>
        /// <returns>Bytes Hashed data.</returns>
        public static byte[] HashData(byte[] saltBytes, byte[] dataToBeHashed)
        {
            // The salt goes first, then the data: a 16-byte salt and 5 data bytes form a 21-byte
            // buffer that is hashed into a 32-byte digest. Verifying a salted hash needs the same
            // salt in the same position, and a null salt or null data throws on Length.
            byte[] saltedData = new byte[saltBytes.Length + dataToBeHashed.Length];
            Array.Copy(saltBytes, saltedData, saltBytes.Length);
            Array.Copy(dataToBeHashed, 0, saltedData, saltBytes.Length, dataToBeHashed.Length);
            return m_hashAlgorithm.ComputeHash(saltedData);
        }

        /// <summary>
        /// Clears the memory holding the encryption key by overwriting it
        /// several times in a row.
        /// </summary>
        /// <param name="key">Bytes Encryption key to clear.</param>
        public static void ClearByteArray(byte[] key)
        {
            // A null array is ignored, and an empty one passes through unchanged.
            if (key != null)
            {
                // Each of the five passes runs DoClearByteArray, so the array is all zeros after
                // every pass; the contents are already zero after the first one.
                for (int i = 0; i < 5; i++)
                {
                    DoClearByteArray(key);
                }
            }
        }

        /// <summary>
        /// To clear the array using deterministic clearance mechanism with the array length, this method also overrides every array 
        /// element with zero using a for looper. This method must be used to clear the data using deterministic clearance mechanism.
        /// </summary>
        /// <param name="key">Byte array that needs to be cleared.</param>
        private static void DoClearByteArray(byte[] key)
        {
            // This is used to clear the byte array to a larger extent.
            System.Array.Clear(key, 0, key.Length);
            /*
             * This is a redundant for loop which will override 
             * the entire array elements with "blank" which is Zero.
             */
            for (int i = 0; i < key.Length; i++)
            {
                key[i] = 0;
            }
        }

        public static bool ArrayCompare(byte[] a, byte[] b)
        {
            // Two nulls count as equal, and a null against an array counts as unequal.
            if(a == null && b == null)
            {
                return true;
            }
            else if(a == null || b == null)
            {
                return false;
            }
            else
            {
                if(a.Length != b.Length)
                {
                    return false;
                }
                else
                {
                    // Arrays of equal length are compared byte by byte, returning false at the
                    // first difference; two empty arrays are equal.
                    for (int i = 0; i < a.Length; i++)
                    {
                        if(a[i] != b[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }

        #endregion PUBLIC METHODS
    }
}
