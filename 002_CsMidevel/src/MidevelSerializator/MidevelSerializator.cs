/*
 * Converts marshalable structures to byte arrays and back by copying them through a temporary
 * unmanaged block sized by Marshal.SizeOf.
 */
using System;
using System.Runtime.InteropServices;

namespace CsMidevel.MidevelSerializator
{
    public class MidevelSerializator
    {   
        /// <summary>
        /// Returns a new array of exactly the marshalled size; fDeleteOld is false because the
        /// freshly allocated block holds no earlier structure.
        /// </summary>
        public static Byte[] Encode(Object AnyThing_O)
        {
            int Size_i          = Marshal.SizeOf(AnyThing_O);
            IntPtr pMem         = Marshal.AllocHGlobal(Size_i);
            Marshal.StructureToPtr(AnyThing_O, pMem, false);

            Byte[] RawData_U8   = new Byte[Size_i];
            Marshal.Copy(pMem, RawData_U8, 0, Size_i);

            Marshal.FreeHGlobal(pMem);

            return RawData_U8;
        }
        //
        //
        public static void Encode(Object AnyThing_O, Byte[] _pRawData_U8)
        {
            // Marshals the same way, but writes into the caller's array from index 0, which must
            // hold at least the marshalled size; bytes past that size are left unchanged.
            int Size_i          = Marshal.SizeOf(AnyThing_O);
            IntPtr pMem         = Marshal.AllocHGlobal(Size_i);
            Marshal.StructureToPtr(AnyThing_O, pMem, false);

            Marshal.Copy(pMem, _pRawData_U8, 0, Size_i);

            Marshal.FreeHGlobal(pMem);
        }
        //
        //
        public static Object Decode(Byte[] pRawData_U8, Int32 Offset_SL, Int32 Length_SL, Type AnyType_O)
        {
            int Size_i;
            Object NewObj_O     = null;
            //
            Size_i = Marshal.SizeOf(AnyType_O);
            // A range running past the array end gives null. A shorter Length_SL only fills the
            // start of the block, so the remaining fields are left zeroed; longer
            // lengths are cut to the type size.
            if ((Offset_SL + Length_SL) <= pRawData_U8.Length)
            {
                if (Length_SL > Size_i)
                    Length_SL = Size_i;
                //
                IntPtr pMem = Marshal.AllocHGlobal(Size_i);
                Marshal.Copy(new Byte[Size_i], 0, pMem, Size_i);
                Marshal.Copy(pRawData_U8, Offset_SL, pMem, Length_SL);

                // PtrToStructure builds a new instance of AnyType_O from the block and returns it
                // as Object, so the caller casts the result.
                NewObj_O = Marshal.PtrToStructure(pMem, AnyType_O);

                Marshal.FreeHGlobal(pMem);
            }

            return NewObj_O;
        }
    }
}
