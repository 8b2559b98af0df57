/*
 * Creates or opens a named block of memory shared between processes, maps it into this process,
 * and reads or writes bytes, 16- and 32-bit values, buffers and ASCII strings at offsets inside
 * it. One instance holds at most one mapping: Create and Open act only while no view is mapped,
 * and Close (also reached through Delete and the finalizer) unmaps the view and releases the
 * mapping handle. The accessors work directly on the mapped pointer, so they are valid only
 * between a successful Create or Open and Close.
 */
using System;
using System.Text;
using CsMidevel.MidevelWin32;
using System.Diagnostics;

namespace CsMidevel.MidevelIpc
{
    public class MidevelSharedRam
    {
        /// <summary>
        /// These values match the Win32 FILE_MAP_WRITE and FILE_MAP_READ flags and are ORed
        /// together for read-write views.
        /// </summary>
        public enum FILEACCESS
        { FILE_MAP_WRITE=2, FILE_MAP_READ=4 };

        /// <summary>
        /// These values match the Win32 PAGE_READONLY and PAGE_READWRITE page protections passed to
        /// CreateFileMapping.
        /// </summary>
        public enum PAGEACCESS
        { PAGE_READONLY=2, PAGE_READWRITE  =4  };

        // Attributes     
        private IntPtr    mSharedZoneMap_h;                 // Handler sur Shared zone
        /// <summary>
        /// Null whenever no view is mapped; Create and Open test it to refuse a second mapping.
        /// </summary>
        private unsafe Byte* mpSharedZoneData_U8;                  // Shared zone addresse

        // Methodes
        public unsafe MidevelSharedRam()
        {
    	    try
    	    {	
                mSharedZoneMap_h   = IntPtr.Zero;
                mpSharedZoneData_U8= null;
    	    }
    	    catch(Exception e)
    	    {	
                // simple trace debug
                System.Diagnostics.Debugger.Log(0,"1",String.Format("MidevelSharedRam: {0}\r\n",e.Message));
            }
        }

        ~MidevelSharedRam()
        {
            Delete();
        }

        public void Delete()
        {
            // Detache la zone memoire physique
            Close();
        }

        /// <summary>
        /// Returns the start of the mapped view, or null if a view is already mapped, the mapping
        /// cannot be created, or the view cannot be mapped.
        /// </summary>
        public unsafe void* Create(UInt32 _SharedZoneSize_U32,String _pSharedZoneName_c)
        {
            // Creation de la memoire physique
            Byte* pSharedZone=null;

            try
            {
                // Handle -1 makes CreateFileMapping use a mapping backed by the paging file rather
                // than a disk file. The size is passed as high part 0 and low part
                // _SharedZoneSize_U32, so it must fit in 32 bits.
                if(mpSharedZoneData_U8==null)
                {
                    // cree la zone physique
                    mSharedZoneMap_h = MidevelWin32.MidevelWin32.CreateFileMapping(-1,
                                                                           IntPtr.Zero,
                                                                           (UInt32)PAGEACCESS.PAGE_READWRITE,
                                                                           0,
                                                                           _SharedZoneSize_U32,
                                                                           _pSharedZoneName_c);
                    // MapViewOfFile with offset 0 and length 0 maps the whole mapping. If it
                    // fails, the handle stays stored until Close releases it.
                    if(mSharedZoneMap_h!=IntPtr.Zero)
                    {
                        // obtien pointeur utilisateur sur la memoire physique globale
                        mpSharedZoneData_U8 = (Byte*)MidevelWin32.MidevelWin32.MapViewOfFile(mSharedZoneMap_h,
		                                                                           (UInt32)(FILEACCESS.FILE_MAP_WRITE | FILEACCESS.FILE_MAP_READ),
		                                                                           0,
		                                                                           0,
		                                                                           0);							
                        if(mpSharedZoneData_U8!=null)
                        {
                            pSharedZone=mpSharedZoneData_U8;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // simple trace debug
                System.Diagnostics.Debugger.Log(0,"1",String.Format("Create: {0}\r\n",e.Message));
            }
            return pSharedZone;
        }

        /// <summary>
        /// Attaches to a zone that another process made with Create under the same name. Returns
        /// null when a view is already mapped, when no mapping has that name, or when the view
        /// cannot be mapped.
        /// </summary>
        public unsafe void* Open(String _pSharedZoneName_c)
        {
            Byte* pSharedZone=null;

            try
            {
                if(mpSharedZoneData_U8==null)
                {
                    // ouvre la zone physique
                    mSharedZoneMap_h = MidevelWin32.MidevelWin32.OpenFileMapping((UInt32)(FILEACCESS.FILE_MAP_WRITE | FILEACCESS.FILE_MAP_READ), false, _pSharedZoneName_c);
                    if(mSharedZoneMap_h!=IntPtr.Zero)
                    {		
                        // obtien pointeur utilisateur sur la memoire physique globale
                        mpSharedZoneData_U8 = (Byte*)(MidevelWin32.MidevelWin32.MapViewOfFile(mSharedZoneMap_h,
		                                                                           (UInt32)(FILEACCESS.FILE_MAP_WRITE | FILEACCESS.FILE_MAP_READ),
		                                                                           0,
		                                                                           0,
		                                                                           0));							
                        if(mpSharedZoneData_U8!=null)
                        {
                            pSharedZone=mpSharedZoneData_U8;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // simple trace debug
                System.Diagnostics.Debugger.Log(0,"1",String.Format("Open: {0}\r\n",e.Message));
            }
            return pSharedZone;
        }

        public unsafe void Close()
        {
            try
            {
                // demappe si necessaire la zone memoire physique
                if(mpSharedZoneData_U8!=null)
                {
                    // The pointer is cleared only if unmapping succeeds, so a failed unmap leaves
                    // it set and later Create or Open calls refuse to map.
                    if( MidevelWin32.MidevelWin32.UnmapViewOfFile((UInt32)mpSharedZoneData_U8) == true )
                    {
                        mpSharedZoneData_U8 = null;
                    }
                }
                // supprime le handle de la memoire physique
                if(mSharedZoneMap_h!=IntPtr.Zero)
                {
                    MidevelWin32.MidevelWin32.CloseHandle(mSharedZoneMap_h);
                    mSharedZoneMap_h = IntPtr.Zero;
                }
            }
            catch(Exception e)
            {
                // simple trace debug
                System.Diagnostics.Debugger.Log(0,"1",String.Format("Close: {0}\r\n",e.Message));
            }
        }

        /// <summary>
        /// Offsets here and in the buffer methods count bytes; nothing checks them against the zone
        /// size or a null view.
        /// </summary>
        public unsafe Byte  ReadU8(UInt32 _Offset_U32)
        {
            return mpSharedZoneData_U8[_Offset_U32];
        }

        public unsafe void  WriteU8(Byte _Data_U8,UInt32 _Offset_U32)
        {
            mpSharedZoneData_U8[_Offset_U32] = _Data_U8;
        }

        public unsafe UInt16  ReadU16(UInt32 _Offset_U32)
        {
            UInt16  Data_U16;
            // _Offset_U32 indexes 16-bit units; for example, offset 3 reads bytes 6 and 7.
            UInt16* pSharedZone_U16=(UInt16*)mpSharedZoneData_U8;

            Data_U16 = pSharedZone_U16[_Offset_U32];
            return Data_U16;
        }

        public unsafe void  WriteU16(UInt16 _Data_U16,UInt32 _Offset_U32)
        {
            UInt16* pSharedZone_U16=(UInt16*)mpSharedZoneData_U8;

            pSharedZone_U16[_Offset_U32] = _Data_U16;
        }

        public unsafe UInt32  ReadU32(UInt32 _Offset_U32)
        {
            UInt32 Data_U32;
            // _Offset_U32 indexes 32-bit units; for example, offset 3 reads bytes 12 to 15. Values
            // keep this machine's byte order, and MidevelByteSwap can convert them.
            UInt32* pSharedZone_U32=(UInt32*)mpSharedZoneData_U8;

            Data_U32 = pSharedZone_U32[_Offset_U32];
            return Data_U32;
        }

        public unsafe void  WriteU32(UInt32 _Data_U32,UInt32 _Offset_U32)
        {
            UInt32* pSharedZone_U32=(UInt32*)mpSharedZoneData_U8;

            pSharedZone_U32[_Offset_U32] = _Data_U32;
        }

        public unsafe void  ReadBuffer(UInt32 _Nb_U32,Byte[] _pData_U8,UInt32 _Offset_U32)
        {
            // fixed pins the managed array so CopyMemory can write into it; _Nb_U32 must not
            // exceed the array length.
            fixed(Byte* pData_U8=_pData_U8)
            {
                MidevelWin32.MidevelWin32.CopyMemory(pData_U8,&mpSharedZoneData_U8[_Offset_U32],_Nb_U32);
            }
        }

        public unsafe void  WriteBuffer(UInt32 _Nb_U32,Byte[] _pData_U8,UInt32 _Offset_U32)
        {
            fixed(Byte* pData_U8=_pData_U8)
            {
                MidevelWin32.MidevelWin32.CopyMemory(&mpSharedZoneData_U8[_Offset_U32],pData_U8,_Nb_U32);
            }
        }

        /// <summary>
        /// Same as the array overload, but copies from an unmanaged pointer, so no pinning is
        /// needed.
        /// </summary>
        public unsafe void  WriteBuffer(UInt32 _Nb_U32,Byte* _pData_U8,UInt32 _Offset_U32)
        {
            MidevelWin32.MidevelWin32.CopyMemory(&mpSharedZoneData_U8[_Offset_U32],_pData_U8,_Nb_U32);
        }


        /// <summary>
        /// Reads _SizeMax_U32 bytes and keeps those before the first zero byte, or all of them if
        /// none is zero; for example, "abc\0xyz" with _SizeMax_U32 7 gives "abc".
        /// </summary>
        public void  ReadString(out String _pData_c,UInt32 _SizeMax_U32,UInt32 _Offset_U32)
        {
            Byte[] Data_U8=new Byte[_SizeMax_U32];

            ReadBuffer((UInt32)Data_U8.Length,Data_U8,_Offset_U32);
            int Len_S32 = Array.IndexOf(Data_U8,(Byte)0);
            if(Len_S32<0) Len_S32 = Data_U8.Length;
            _pData_c = Encoding.ASCII.GetString(Data_U8,0,Len_S32); 
        }

        /// <summary>
        /// Writes one byte per character and no terminating zero, so a later ReadString ends at a
        /// zero already in the zone or at its size limit. Characters outside ASCII become '?'.
        /// </summary>
        public void  WriteString(String _pData_c,UInt32 _Offset_U32)
        {
            ASCIIEncoding encoding=new ASCIIEncoding();	
        
            WriteBuffer((UInt32)_pData_c.Length,encoding.GetBytes(_pData_c),_Offset_U32);
        }
    };
}
