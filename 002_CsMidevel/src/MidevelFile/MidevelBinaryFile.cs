/*
 * Stores one object in a file and loads it back, using MidevelSerializator to turn the object into
 * bytes and back. Writing saves every encoded byte. Reading takes exactly Marshal.SizeOf of the
 * requested type from the start of the file, so the pair fits objects whose encoded size equals
 * their marshalled size. Both methods report failure through their return value instead of
 * throwing.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;
using CsMidevel.MidevelSerializator;

namespace CsMidevel.MidevelFile
{
    public class MidevelBinaryFile
    {
        /************************************
         *          public methode
         ************************************/
        public MidevelBinaryFile()
        {
        }

        ~MidevelBinaryFile()
        {
            Delete();
        }

        public void Delete()
        {
        }

        /// <summary>
        /// Returns true only when opening, encoding and writing all succeed; on any exception the
        /// streams opened so far are closed and false is returned.
        /// </summary>
        public static bool WriteBinaryStructure(String _pFn_c, object AnyThing_O)
        {
            Boolean Ok_B = false;
            FileStream FsWrite_O = null;
            BinaryWriter BinWrite_O = null;

            try
            {
                FsWrite_O = File.OpenWrite(_pFn_c);
                BinWrite_O = new BinaryWriter(FsWrite_O);
                Byte[] Buffer = MidevelSerializator.MidevelSerializator.Encode(AnyThing_O);
                BinWrite_O.Write(Buffer);
                BinWrite_O.Close();
                FsWrite_O.Close();
                Ok_B = true;
            }
            catch
            {
                if (BinWrite_O != null)
                {
                    BinWrite_O.Close();
                }
                if (FsWrite_O != null)
                {
                    FsWrite_O.Close();
                }
            }
            return Ok_B;
        }

        /// <summary>
        /// Returns null when opening the file, sizing the type or decoding throws; otherwise
        /// returns the object decoded from the first Marshal.SizeOf(_Type_O) bytes.
        /// </summary>
        public static object ReadBinaryStructure(String _pFn_c, System.Type _Type_O)
        {
            Object Object_O = null;
            FileStream FsRead_O = null;
            BinaryReader BinRead_O = null;

            try
            {
                FsRead_O = File.OpenRead(_pFn_c);
                BinRead_O = new BinaryReader(FsRead_O);
                // For example, a sequential struct of two Int32 fields gives 8, so 8 bytes are
                // read and handed to Decode.
                Int32 Size_i = Marshal.SizeOf(_Type_O);
                Byte[] Buffer = BinRead_O.ReadBytes(Size_i);
                Object_O = MidevelSerializator.MidevelSerializator.Decode(Buffer, 0, Size_i, _Type_O);
                BinRead_O.Close();
                FsRead_O.Close();
            }
            catch
            {
                if (BinRead_O != null)
                {
                    BinRead_O.Close();
                }
                if (FsRead_O != null)
                {
                    FsRead_O.Close();
                }
            }

            return Object_O;
        }
    }
}
