/*
 * Builds a machine identifier from hardware data read through WMI, turns it into a hashed key, and
 * compares that key with one stored in the registry; it also encrypts and decrypts files with DES.
 * The constructor queries the hardware once and stores the five values, GetId combines and hashes
 * them, and CheckId calls GetId. The file methods use none of this state.
 */
using System;
using System.Text;
using System.Management;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.IO;

namespace CsMidevel.MidevelLicense
{
    public class MidevelLicense
    {
        /// <summary>
        /// Each hardware value stays "" when WMI returns no matching instance.
        /// </summary>
        private String mpBoardId_c;
        private String mpBiosId_c;
        private String mpCpuId_c;
        private String mpDiskId_c;
        private String mpNetId_c;

        public MidevelLicense()
        {
            ManagementClass McClass_O;
            ManagementObjectCollection MoCollection_O;
            String pTmp_c;

            // init global var
            mpBoardId_c = "";
            mpBiosId_c  = "";
            mpCpuId_c   = "" ;
            mpDiskId_c  = "";
            mpNetId_c   = "";

            // Get serial of baseBoard
            McClass_O = new ManagementClass("Win32_BaseBoard");
            MoCollection_O = McClass_O.GetInstances();
            // Only the first instance is used; the loop breaks after reading it.
            foreach (ManagementObject mo in MoCollection_O)
            {
                mpBoardId_c = Convert.ToString(mo["SerialNumber"]); // Get serial number
                break;
            }
            // Get version of BIOS
            McClass_O = new ManagementClass("Win32_BIOS");
            MoCollection_O = McClass_O.GetInstances();
            foreach (ManagementObject mo in MoCollection_O)
            {
                mpBiosId_c = Convert.ToString(mo["SMBIOSBIOSVersion"]); // Get BIOS version
                break;
            }
            // Get serial of Processor
            McClass_O = new ManagementClass("Win32_Processor");
            MoCollection_O = McClass_O.GetInstances();
            foreach (ManagementObject mo in MoCollection_O)
            {
                mpCpuId_c = Convert.ToString(mo["ProcessorId"]);    // Get processor id     
                break;
            }
            // Get serial of disk
            McClass_O = new ManagementClass("Win32_PhysicalMedia");
            MoCollection_O = McClass_O.GetInstances();
            foreach (ManagementObject mo in MoCollection_O)
            {
                pTmp_c = Convert.ToString(mo["SerialNumber"]);  // Get serial number
                
                // Disks with an empty or one-character serial are skipped in favour of the next
                // one.
                if (pTmp_c != "" && pTmp_c.Length > 1)
                {
                    mpDiskId_c = pTmp_c;
                    break;
                }
            }
            // Get MAC address of first network physical card   
            McClass_O = new ManagementClass("Win32_NetworkAdapter");
            MoCollection_O = McClass_O.GetInstances();
            foreach (ManagementObject mo in MoCollection_O)
            {
                pTmp_c = Convert.ToString(mo["MACAddress"]);    // Get MAC address

                Int32 Type_i = Convert.ToInt32(mo["AdapterTypeId"]);
                int Availability_i = Convert.ToInt32(mo["Availability"]);

                // An adapter is kept only if it has a MAC address, AdapterTypeId 0 and
                // Availability 3; in WMI these mean Ethernet 802.3 and running at full power.
                if (pTmp_c != "" && pTmp_c.Length > 1 && Type_i == 0 && Availability_i == 3)
                {
                    mpNetId_c = pTmp_c;
                    break;
                }
            }
        }

        ~MidevelLicense()
        {
            Delete();
        }

        public void Delete()
        {

        }

        /// <summary>
        /// Returns 160 uppercase hex characters: four SHA-1 hashes of 20 bytes each, written as 40
        /// digits once the dashes are removed. Only the first half of the UTF-16 bytes is hashed,
        /// because the slice size counts characters while the array holds two bytes per character;
        /// for example, 20 characters give Sub_i 5 and slices at bytes 0, 5, 10 and 15 of 40.
        /// </summary>
        public String GetId()
        {
            String Id_c;
            Int32 ii_i, Sub_i;
            Byte[] Id_U8;

            // recupere une chaine avec des ids constructeurs
            Id_c = mpBoardId_c + mpBiosId_c + mpCpuId_c + mpDiskId_c + mpNetId_c;
            // Minimum de 16 Octets oblige pour les UNICODE sinon on fera que la moitie de l'Id
            if (Id_c.Length < 16)
            {
                // Padding appends the characters with codes Length+1 up to 16; for example, a
                // 14-character id gains the characters coded 15 and 16.
                for (ii_i = Id_c.Length; ii_i < 16; ii_i++)
                {
                    Id_c += Convert.ToString((char)(ii_i + 1));
                }
            }
            // découpe l'id constructeur en 4
            Sub_i = Id_c.Length / 4;
            Id_U8 = new UnicodeEncoding().GetBytes(Id_c);
            // calcul la clé de reference a partir de l'Id constructeur
            HashAlgorithm Algo_O = new SHA1CryptoServiceProvider();
            Id_c = "";
            for (ii_i = 0; ii_i < 4; ii_i++)
            {
                byte[] hash = Algo_O.ComputeHash(Id_U8, ii_i * Sub_i, Sub_i);
                Id_c += BitConverter.ToString(hash);
            }
            // supprime les tirets
            Id_c = Id_c.Replace("-", "");
            // limite si necessaire a 256 caracteres
            if (Id_c.Length > 256)
            {
                Id_c = Id_c.Substring(0, 256);
            }
            return Id_c;
        }

        /// <summary>
        /// Returns true only when the computed id equals the stored "Id" value exactly, including
        /// case. Nothing here catches exceptions, so a missing key leaves hKey1 null and the
        /// GetValue call throws.
        /// </summary>
        public Boolean CheckId()
        {
            // retour global
            Boolean CheckOk_B = false;

            // recupere la cle de reference
            RegistryKey hkml = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "");
            String    RegName_c = "Software\\Sci\\License";
            RegistryKey  hKey1 = hkml.OpenSubKey(RegName_c);
            // A missing value converts to "", which cannot equal the 160-character id from GetId.
            String Id_c = Convert.ToString(hKey1.GetValue("Id"));

            // compare avec celle constructeur
            if (GetId() == Id_c)
            {
                CheckOk_B = true;
            }
            return CheckOk_B;
        }

        /// <summary>
        /// The key must hold at least 16 characters: the first 8 are the DES key and the next 8 are
        /// the IV, each taken as ASCII bytes. The whole input is loaded into memory and written
        /// through the CryptoStream, whose Close writes the final padded block.
        /// </summary>
        public void EncryptFile(String _pInputFilename_c, String _pOutputFilename_c,
                                String _pKey_c)
        {
            FileStream    fsInput_O  = new System.IO.FileStream(_pInputFilename_c, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            FileStream    fsEncrypted_O = new FileStream(_pOutputFilename_c, FileMode.Create, FileAccess.Write);
            DESCryptoServiceProvider DES_O = new DESCryptoServiceProvider();
            DES_O.Key= System.Text.Encoding.ASCII.GetBytes(_pKey_c.Substring(0,8)); 
            DES_O.IV = System.Text.Encoding.ASCII.GetBytes(_pKey_c.Substring(8,8));
            ICryptoTransform desencrypt_O = DES_O.CreateEncryptor();
            CryptoStream cryptostream_O = new CryptoStream(fsEncrypted_O, desencrypt_O, CryptoStreamMode.Write);
            byte[] bytearrayinput =  new byte[fsInput_O.Length]; 
            fsInput_O.Read(bytearrayinput, 0, bytearrayinput.Length);
            cryptostream_O.Write(bytearrayinput, 0, bytearrayinput.Length);
            cryptostream_O.Close();
            fsInput_O.Close();
            fsEncrypted_O.Close();
        }

        /// <summary>
        /// Uses the same 16-character key layout as EncryptFile. The decrypted bytes are read back
        /// as text by StreamReader and written by StreamWriter rather than copied as raw bytes.
        /// </summary>
        public void DecryptFile(String _pInputFilename_c, String _pOutputFilename_c,
                                String _pKey_c)
        {
            DESCryptoServiceProvider DES_O = new DESCryptoServiceProvider();
            DES_O.Key= System.Text.Encoding.ASCII.GetBytes(_pKey_c.Substring(0,8)); 
            DES_O.IV = System.Text.Encoding.ASCII.GetBytes(_pKey_c.Substring(8,8));
            FileStream    fsread_O  = new System.IO.FileStream(_pInputFilename_c, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            ICryptoTransform desdecrypt_O = DES_O.CreateDecryptor();
            CryptoStream cryptostreamDecr_O = new CryptoStream(fsread_O, desdecrypt_O, CryptoStreamMode.Read);
            StreamWriter fsDecrypted_O  = new StreamWriter(_pOutputFilename_c);
            fsDecrypted_O.Write(new StreamReader(cryptostreamDecr_O).ReadToEnd());
            fsDecrypted_O.Flush();
            fsDecrypted_O.Close();
        }
    }
}
