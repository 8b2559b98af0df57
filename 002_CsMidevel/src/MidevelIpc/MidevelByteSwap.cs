/*
 * Reverses the byte order of 16- and 32-bit values, converting between little- and big-endian
 * layouts.
 */
using System;

namespace CsMidevel.MidevelIpc
{
    public class MidevelByteSwap
    {
         /************************************
         *          public methode
         ************************************/
        static public UInt32 Swap32bitsValue(UInt32 Val_U32)
        {
            // For example, 0x12345678 becomes 0x78563412: each mask isolates one byte before the
            // shift moves it to the mirrored position.
            UInt32  Swap_U32;

            // Swap value
            Swap_U32 = (((Val_U32 & 0x000000FF) <<24)|
                        ((Val_U32 & 0x0000FF00) << 8)|
                        ((Val_U32 & 0x00FF0000) >> 8)|
                        ((Val_U32 & 0xFF000000) >>24));
            Val_U32 = Swap_U32;
            return Swap_U32;
        }

        /// <summary>
        /// The signed value is reinterpreted bit for bit; for example, -2 (0xFFFFFFFE) becomes
        /// 0xFEFFFFFF, which is -16777217.
        /// </summary>
        static public Int32 Swap32bitsValue(Int32 Val_i)
        {            
            UInt32  Swap_U32,Tmp_U32;

            // Swap value
	        Tmp_U32 = (UInt32)Val_i;
            Swap_U32 = Swap32bitsValue(Tmp_U32);
	        return (Int32)Swap_U32;
        }

         static public UInt16 Swap16bitsValue(UInt16 Val_U16)
        {
             // For example, 0x1234 becomes 0x3412.
             UInt16  Swap_U16;

            // Swap value
            Swap_U16 = (UInt16)(((Val_U16 & 0x00FF) << 8)|
			                    ((Val_U16 & 0xFF00) >> 8));
            Val_U16 = Swap_U16;           
	        return Swap_U16;
        }
    }
}
