using System;
using System.Text;
using System.Threading;
using System.Security.Principal;
using System.Security.Cryptography;

namespace Solar_Installer
{
    public class Security
    {
        /// <summary>
        /// The principal starts as a ReadOnly identity, so CurrentUser can return a name before any
        /// login has happened.
        /// </summary>
        public Security()
        {
            GenericIdentity generic;

            string[] Roles = { "ReadOnly" } ;

            generic	= new GenericIdentity ("ReadOnly");
            m_identity = generic;
            m_principal	= new GenericPrincipal (m_identity, Roles);
        }

        /// <summary>
        /// To log into the system
        /// Verify both the Username and the Hash
        /// </summary>
        public bool Login(string mode, string password)
        {
            String[] Roles;
            string hash = "";

            // The role arrays are cumulative, so each mode also holds every lower role. An unknown
            // mode returns false and leaves the current principal as it was.
            switch( mode )
            {
                case "ReadOnly":
                    hash = "";
                    Roles = new string[] { "ReadOnly" };
                    break;

                case "Normal":
                    // An empty setting falls back to the built-in hash, so clearing the setting
                    // brings back the default password.
                    hash = Properties.Settings.Default.pwd1;
                    if( hash == "" )
                    {
                        hash = "DC2NxRlnfMztEaQjutoNLBslJ3f9UmTkpHeBgepyI5U=";
                    }

                    Roles = new string[] { "ReadOnly", "Normal" };
                    break;

                case "Customer":
                    hash = Properties.Settings.Default.pwd2;
                    if( hash == "" )
                    {
                        hash = "dcpwntpRE2L/mccmBTVF+5YPF/I2g8jbpquAh+LTXWw=";
                    }

                    Roles = new string[] { "ReadOnly", "Normal", "Customer" };
                    break;

                case "Expert":
                    hash = Properties.Settings.Default.pwd3;
                    if( hash == "" )
                    {
                        hash = "vA4bkv/KzPlw9WwZrZvW3Y7Fhon2AkDGALPxRoQJB/o=";
                    }

                    Roles = new string[] { "ReadOnly", "Normal", "Customer", "Expert" };
                    break;

               default:
                    return false;
            }

            // ReadOnly mode skips the password check, so any password logs in at that level.
            if( mode == "ReadOnly" || VerifyHash( password, hash ))
            {
                m_identity  = null;
                m_principal = null;

                m_identity = new GenericIdentity (mode);
                m_principal = new GenericPrincipal(m_identity, Roles);
                // Only the calling thread gets the new principal. Other threads keep whatever
                // principal they had.
                Thread.CurrentPrincipal = m_principal;
                return true;
            }
            return false;
        }

        /// <summary>
        /// To report on the current user
        /// </summary>
        public string CurrentUser()
        {
            // This returns the mode string given to the last successful Login, or "ReadOnly"
            // before that.
            return m_identity.Name;
        }

        /// <summary>
        /// To compute a Hashvalue from a Plain Text String
        /// </summary>
        public static string ComputeHash(string plainText)
        {
            // Convert plain text into a byte array.
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

            // Convert salt text into a byte array.
            byte[] saltBytes      = System.Text.Encoding.UTF8.GetBytes(salt);
 
            // Allocate array, which will hold plain text and salt.
            byte[] plainTextWithSaltBytes =
                    new byte[plainTextBytes.Length + saltBytes.Length];

            // Copy plain text bytes into resulting array.
            for (int i=0; i<plainTextBytes.Length; i++)
            {
                plainTextWithSaltBytes[i] = plainTextBytes[i];
            }

            // Append salt bytes to the resulting array.
            for (int i=0; i<saltBytes.Length; i++)
            {
                // The salt goes after the password bytes. Stored hashes depend on this order and
                // on the salt value, so changing either makes them all stop matching.
                plainTextWithSaltBytes[plainTextBytes.Length+i] = saltBytes[i];
            }

            // Hash result with SHA256
            HashAlgorithm hash = new SHA256Managed(); 

            // Compute hash value of our plain text with appended salt.
            byte[] hashBytes = hash.ComputeHash(plainTextWithSaltBytes);

            // Convert result into a base64-encoded string.
            string hashValue = Convert.ToBase64String(hashBytes);

            // Return the result.
            return hashValue;
        }

        /// <summary>
        /// Verify a plain text string against a hash value
        /// </summary>
        public static bool VerifyHash(string plainText,string hashValue)
        {
            // Convert base64-encoded hash value into a byte array.
            Convert.FromBase64String(hashValue);
 
            // Compute hash value of our plain text with appended salt.
            string hash = ComputeHash(plainText);

            // Return the result.
            return (hashValue == hash);
        }

        /// <summary>
        /// Every password uses this one salt.
        /// </summary>
        private const string salt = "SALT_PLACEHOLDER";
        private System.Security.Principal.GenericIdentity    m_identity;
        private System.Security.Principal.GenericPrincipal   m_principal;
    }
}
