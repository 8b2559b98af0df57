/*
 * Reproduces a set of Win32 console, tick-count, key-state, critical-section, event, file-mapping
 * and directory-search calls in managed code. Events, mappings and find cursors sit in one static
 * table keyed by handles that NewHandle hands out; a second table binds names to the same objects,
 * so creating a name again returns a new handle to the shared object. CloseHandle drops one handle
 * and releases the object and its names only when no other handle still points to it. Every access
 * to these tables, the view list and the X display pointer is done under a lock on S_Handle_X. A
 * handle that is not in the table makes the calls that take it return false, -1 or IntPtr.Zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace CsMidevel.MidevelWin32
{
    /// <summary>
    /// The kernel32/user32 calls used by the parts, done in managed code so they also run under
    /// Mono on Linux. Handles are keys of an in-process table; events and file mappings created
    /// under one name are shared by every user of that name in the process.
    /// </summary>
    public unsafe class MidevelWin32
    {
        /************************************
         *          public types
         ************************************/
        public struct CHAR_INFO
        {
            /// <summary>
            /// WriteConsoleOutput keeps only the low byte of this value.
            /// </summary>
            public UInt16 Character;                        // CP437 character code
            /// <summary>
            /// Each nibble is cast straight to ConsoleColor, so 0x1F gives White (15) on DarkBlue
            /// (1); bits above 7 are ignored.
            /// </summary>
            public UInt16 Attributes;                       // Foreground bits 0-3, background bits 4-7
        }

        public struct COORD
        {
            public Int16 X;
            public Int16 Y;

            public COORD(Int16 _X, Int16 _Y)
            {
                X = _X;
                Y = _Y;
            }
        }

        public struct SMALL_RECT
        {
            public Int16 Left;
            public Int16 Top;
            public Int16 Right;
            public Int16 Bottom;

            public SMALL_RECT(Int16 _Left, Int16 _Top, Int16 _Right, Int16 _Bottom)
            {
                Left = _Left;
                Top = _Top;
                Right = _Right;
                Bottom = _Bottom;
            }
        }

        /// <summary>
        /// FindNextFile fills only these two members: the entry's name without its directory, and
        /// its attributes.
        /// </summary>
        public struct WIN32_FIND_DATA
        {
            public FileAttributes dwFileAttributes;
            public String cFileName;
        }

        /// <summary>
        /// Lock_O must be set by InitializeCriticalSection before Enter or Leave;
        /// DeleteCriticalSection sets it back to null.
        /// </summary>
        public struct CRITICAL_SECTION
        {
            public Object Lock_O;                           // Monitor object
        }

        public enum CtrlTypes
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }

        /// <summary>
        /// GetStdHandle returns this value unchanged and WriteConsoleOutput does not read its
        /// handle argument, so the value is only passed through.
        /// </summary>
        public static readonly IntPtr STD_OUTPUT_HANDLE = new IntPtr(-11);
        public const Int32 VK_F11 = 0x7A;
        public const Int32 WAIT_OBJECT_0 = 0x00000000;
        /// <summary>
        /// WaitAny reports a timeout as WaitHandle.WaitTimeout, which is 0x102, so
        /// WaitForMultipleObjects can return its result unchanged and still match this constant.
        /// </summary>
        public const Int32 WAIT_TIMEOUT = 0x00000102;
        public const UInt32 INFINITE = 0xFFFFFFFF;

        /// <summary>
        /// Fixed size used to clip WriteConsoleOutput; the real console size is not queried.
        /// </summary>
        private const Int32 LINX_CONSOLE_WIDTH = 80;
        private const Int32 LINX_CONSOLE_HEIGHT = 25;

        // Handle table: handle -> EventWaitHandle, MAPPING or FIND; and name -> shared object
        private static readonly Dictionary<IntPtr, Object> S_Handle_X = new Dictionary<IntPtr, Object>();
        /// <summary>
        /// Named events and mappings share this one table, so an event and a mapping cannot both
        /// hold the same name.
        /// </summary>
        private static readonly Dictionary<String, Object> S_Name_X = new Dictionary<String, Object>();
        /// <summary>
        /// Addresses returned by MapViewOfFile; UnmapViewOfFile removes entries here but the block
        /// itself is freed only by CloseHandle on the mapping.
        /// </summary>
        private static readonly List<IntPtr> S_View_X = new List<IntPtr>();
        /// <summary>
        /// The first handle is 0x104 and each next one adds 4, keeping away from zero and -1, the
        /// values OpenFileMapping and FindFirstFile return on failure.
        /// </summary>
        private static Int32 S_NextHandle_i = 0x100;

        /// <summary>
        /// Block from AllocHGlobal, freed when the last handle to it is closed.
        /// </summary>
        private class MAPPING
        {
            public IntPtr pData_h;
            public UInt32 Size_U32;
        }

        /// <summary>
        /// Entry paths read once by FindFirstFile; Index_i is the next entry FindNextFile returns.
        /// </summary>
        private class FIND
        {
            public String[] pEntry_c;
            public Int32 Index_i;
        }

        /************************************
         *          console
         ************************************/
        public static IntPtr GetStdHandle(IntPtr _StdHandle_h)
        {
            return _StdHandle_h;
        }

        /// <summary>
        /// Writes the cells of _pBuffer_X (a _BufferSize_X grid, read from _BufferCoord_X) into the
        /// screen rectangle _pWriteRegion_X, clipped to the 80x25 console, with their colours. The
        /// bottom-right cell is skipped because writing it would scroll the console.
        /// </summary>
        public static Boolean WriteConsoleOutput(IntPtr _Console_h, CHAR_INFO[] _pBuffer_X, COORD _BufferSize_X, COORD _BufferCoord_X, ref SMALL_RECT _pWriteRegion_X)
        {
            Boolean Ok_B = true;
            Encoding Cp437_O = Encoding.GetEncoding(437);
            // Last column is the smallest of the region's right edge, the last buffer column
            // reachable from _BufferCoord_X, and column 79; for example Left 10, Right 90, buffer
            // width 20, BufferCoord.X 5 gives min(90, 24, 79) = 24, so screen columns 10 to 24
            // take buffer columns 5 to 19.
            Int32 Right_i = Math.Min(Math.Min((Int32)_pWriteRegion_X.Right, _pWriteRegion_X.Left + _BufferSize_X.X - _BufferCoord_X.X - 1), LINX_CONSOLE_WIDTH - 1);
            Int32 Bottom_i = Math.Min(Math.Min((Int32)_pWriteRegion_X.Bottom, _pWriteRegion_X.Top + _BufferSize_X.Y - _BufferCoord_X.Y - 1), LINX_CONSOLE_HEIGHT - 1);
            Byte[] pChar_U8 = new Byte[1];

            try
            {
                for (Int32 y = _pWriteRegion_X.Top; y <= Bottom_i; y++)
                {
                    // The cursor is placed at the start of each row, since the writes of a row
                    // move it along that row only.
                    Console.SetCursorPosition(_pWriteRegion_X.Left, y);
                    for (Int32 x = _pWriteRegion_X.Left; x <= Right_i; x++)
                    {
                        if ((x == LINX_CONSOLE_WIDTH - 1) && (y == LINX_CONSOLE_HEIGHT - 1))
                        {
                            // This cell is the last one of the last row, so the break ends the
                            // whole output.
                            break;
                        }
                        // Row-major index: buffer row BufferCoord.Y plus the rows done, times the
                        // buffer width, plus buffer column BufferCoord.X plus the columns done.
                        CHAR_INFO Cell_X = _pBuffer_X[(_BufferCoord_X.Y + y - _pWriteRegion_X.Top) * _BufferSize_X.X + _BufferCoord_X.X + x - _pWriteRegion_X.Left];
                        ConsoleColor Fore_E = (ConsoleColor)(Cell_X.Attributes & 0x0F);
                        ConsoleColor Back_E = (ConsoleColor)((Cell_X.Attributes >> 4) & 0x0F);

                        // Colours are set only when they change, so a run of cells with the same
                        // attribute sets them once.
                        if (Console.ForegroundColor != Fore_E) Console.ForegroundColor = Fore_E;
                        if (Console.BackgroundColor != Back_E) Console.BackgroundColor = Back_E;
                        // control codes would move the cursor: they are shown as blanks
                        pChar_U8[0] = (Byte)Cell_X.Character;
                        Console.Write(((pChar_U8[0] < 0x20) || (pChar_U8[0] == 0x7F)) ? ' ' : Cp437_O.GetChars(pChar_U8)[0]);
                    }
                }
                // The clipped rectangle actually covered goes back to the caller through the ref
                // region.
                _pWriteRegion_X.Right = (Int16)Right_i;
                _pWriteRegion_X.Bottom = (Int16)Bottom_i;
            }
            catch
            {
                // Any console exception, such as an out-of-range cursor position, ends the output
                // with false; rows already written stay on screen and the region is not updated.
                Ok_B = false;
            }
            return Ok_B;
        }

        /************************************
         *          time and keyboard
         ************************************/
        public static UInt32 GetTickCount()
        {
            // The cast keeps the bits, so once TickCount turns negative the value carries on above
            // 0x7FFFFFFF and the difference of two readings, taken as UInt32, is still right.
            return (UInt32)Environment.TickCount;
        }

        /// <summary>
        /// Called only when the platform is Win32NT.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetAsyncKeyState")]
        private static extern Int16 User32GetAsyncKeyState(Int32 _VKey_i);

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr _pName_c);

        [DllImport("libX11.so.6")]
        private static extern Int32 XQueryKeymap(IntPtr _Display_h, Byte[] _pKey_U8);

        [DllImport("libX11.so.6")]
        private static extern Byte XKeysymToKeycode(IntPtr _Display_h, UIntPtr _KeySym);

        /// <summary>
        /// Opened on first use while DISPLAY is set and kept for the life of the process; while it
        /// stays zero each call tries again.
        /// </summary>
        private static IntPtr S_Display_h = IntPtr.Zero;

        /// <summary>
        /// Returns 0x8000 when the virtual key _VKey_i (Esc, F1-F24, letters, digits) is down.
        /// In a terminal, a key waiting in the console input is read and compared; under X the
        /// keyboard state of the display is read.
        /// </summary>
        public static Int16 GetAsyncKeyState(Int32 _VKey_i)
        {
            Int16 State_i = 0;

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return User32GetAsyncKeyState(_VKey_i);
            }
            try
            {
                // ConsoleKey values of letters, digits, F keys and Escape equal the virtual key
                // codes; a key that does not match is still consumed by ReadKey and is gone for
                // later reads.
                if ((!Console.IsInputRedirected) && Console.KeyAvailable && ((Int32)Console.ReadKey(true).Key == _VKey_i))
                {
                    State_i = unchecked((Int16)0x8000);
                }
            }
            catch { }
            try
            {
                // The handle-table lock also guards S_Display_h and the X calls from concurrent
                // callers.
                lock (S_Handle_X)
                {
                    if ((S_Display_h == IntPtr.Zero) && (Environment.GetEnvironmentVariable("DISPLAY") != null))
                    {
                        S_Display_h = XOpenDisplay(IntPtr.Zero);
                    }
                    if (S_Display_h != IntPtr.Zero)
                    {
                        // virtual key -> X keysym
                        UInt32 KeySym_U32 = (UInt32)_VKey_i;
                        // Examples: Esc 0x1B gives keysym 0xFF1B, F1 0x70 gives 0xFFBE, F24 0x87
                        // gives 0xFFD5, 'A' 0x41 gives lower-case 0x61; digits keep their code,
                        // which equals their keysym.
                        if (_VKey_i == 0x1B) KeySym_U32 = 0xFF1B;
                        else if ((_VKey_i >= 0x70) && (_VKey_i <= 0x87)) KeySym_U32 = (UInt32)(0xFFBE + _VKey_i - 0x70);
                        else if ((_VKey_i >= 0x41) && (_VKey_i <= 0x5A)) KeySym_U32 = (UInt32)(_VKey_i + 0x20);

                        // A keycode of zero means the keysym has no key on this keyboard; the test
                        // below then reports the key as up.
                        Byte KeyCode_U8 = XKeysymToKeycode(S_Display_h, new UIntPtr(KeySym_U32));
                        // The keymap is 32 bytes, one bit per keycode 0-255.
                        Byte[] pKey_U8 = new Byte[32];
                        XQueryKeymap(S_Display_h, pKey_U8);
                        // Keycode 38 is bit 6 (38 & 7) of byte 4 (38 >> 3).
                        if ((KeyCode_U8 != 0) && ((pKey_U8[KeyCode_U8 >> 3] & (1 << (KeyCode_U8 & 7))) != 0))
                        {
                            State_i = unchecked((Int16)0x8000);
                        }
                    }
                }
            }
            catch { }
            // 0x8000 when either the console or X saw the key; errors in either leave the other's
            // result.
            return State_i;
        }

        /************************************
         *          critical section
         ************************************/
        public static void InitializeCriticalSection(ref CRITICAL_SECTION _pCs_X)
        {
            _pCs_X.Lock_O = new Object();
        }

        public static void DeleteCriticalSection(ref CRITICAL_SECTION _pCs_X)
        {
            _pCs_X.Lock_O = null;
        }

        public static void EnterCriticalSection(ref CRITICAL_SECTION _pCs_X)
        {
            // Monitor is re-entrant, so the thread that holds the section can enter again and must
            // leave as many times.
            Monitor.Enter(_pCs_X.Lock_O);
        }

        public static void LeaveCriticalSection(ref CRITICAL_SECTION _pCs_X)
        {
            Monitor.Exit(_pCs_X.Lock_O);
        }

        public static void CopyMemory(void* _pDst, void* _pSrc, UInt32 _Len_U32)
        {
            // MemoryCopy takes the source first, the reverse of CopyMemory; the length also serves
            // as the destination size.
            Buffer.MemoryCopy(_pSrc, _pDst, _Len_U32, _Len_U32);
        }

        /************************************
         *          handles
         ************************************/
        private static IntPtr NewHandle(Object _Obj_O)
        {
            lock (S_Handle_X)
            {
                // Counting and storing happen under the same lock, so two threads never get the
                // same handle.
                S_NextHandle_i += 4;
                S_Handle_X[new IntPtr(S_NextHandle_i)] = _Obj_O;
                return new IntPtr(S_NextHandle_i);
            }
        }

        private static Object GetObject(IntPtr _Handle_h)
        {
            Object Obj_O = null;

            lock (S_Handle_X)
            {
                // An unknown handle leaves Obj_O null.
                S_Handle_X.TryGetValue(_Handle_h, out Obj_O);
            }
            return Obj_O;
        }

        /// <summary>
        /// Frees the object (and its name) when its last handle is closed.
        /// </summary>
        public static Boolean CloseHandle(IntPtr _Handle_h)
        {
            Object Obj_O;

            lock (S_Handle_X)
            {
                if (!S_Handle_X.TryGetValue(_Handle_h, out Obj_O))
                {
                    return false;
                }
                S_Handle_X.Remove(_Handle_h);
                // Another handle to the same object, made by a second create or open of its name,
                // keeps it alive.
                if (!S_Handle_X.ContainsValue(Obj_O))
                {
                    // The names are walked on a copy because removing from S_Name_X while
                    // enumerating it would throw.
                    foreach (KeyValuePair<String, Object> Name_X in new List<KeyValuePair<String, Object>>(S_Name_X))
                    {
                        if (Name_X.Value == Obj_O) S_Name_X.Remove(Name_X.Key);
                    }
                    // FIND objects need no release; they are simply dropped with the handle.
                    if (Obj_O is EventWaitHandle) ((EventWaitHandle)Obj_O).Close();
                    if (Obj_O is MAPPING) Marshal.FreeHGlobal(((MAPPING)Obj_O).pData_h);
                }
            }
            return true;
        }

        /************************************
         *          events
         ************************************/
        /// <summary>
        /// An event with a name already in use is the existing one; its states are not changed.
        /// </summary>
        public static IntPtr CreateEvent(IntPtr _pAttributes_X, Boolean _ManualReset_B, Boolean _InitialState_B, String _pName_c)
        {
            Object Event_O = null;

            lock (S_Handle_X)
            {
                // A null name always makes a new event that no other call can reach by name.
                if ((_pName_c == null) || !S_Name_X.TryGetValue(_pName_c, out Event_O))
                {
                    // The initial state and reset mode apply only to a new event.
                    Event_O = new EventWaitHandle(_InitialState_B, _ManualReset_B ? EventResetMode.ManualReset : EventResetMode.AutoReset);
                    if (_pName_c != null) S_Name_X[_pName_c] = Event_O;
                }
                return NewHandle(Event_O);
            }
        }

        public static Boolean SetEvent(IntPtr _Event_h)
        {
            EventWaitHandle Event_O = GetObject(_Event_h) as EventWaitHandle;
            return (Event_O != null) && Event_O.Set();
        }

        public static Boolean ResetEvent(IntPtr _Event_h)
        {
            EventWaitHandle Event_O = GetObject(_Event_h) as EventWaitHandle;
            return (Event_O != null) && Event_O.Reset();
        }

        private static Int32 Timeout(UInt32 _TimeToWait_U32)
        {
            // INFINITE maps to -1, the endless wait of WaitOne; any other value above
            // Int32.MaxValue, such as 0x90000000, is cut to Int32.MaxValue.
            return (_TimeToWait_U32 == INFINITE) ? -1 : (Int32)Math.Min(_TimeToWait_U32, (UInt32)Int32.MaxValue);
        }

        /// <summary>
        /// Returns WAIT_OBJECT_0, WAIT_TIMEOUT or -1 (WAIT_FAILED) for an unknown handle.
        /// </summary>
        public static Int32 WaitForSingleObject(IntPtr _Handle_h, UInt32 _TimeToWait_U32)
        {
            EventWaitHandle Event_O = GetObject(_Handle_h) as EventWaitHandle;

            if (Event_O == null)
            {
                return -1;
            }
            return Event_O.WaitOne(Timeout(_TimeToWait_U32)) ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
        }

        /// <summary>
        /// Returns WAIT_OBJECT_0 + index of the signaled event (WAIT_OBJECT_0 when all are
        /// awaited), WAIT_TIMEOUT, or -1 (WAIT_FAILED) for an unknown handle.
        /// </summary>
        public static Int32 WaitForMultipleObjects(Int32 _Nb_i, IntPtr[] _pHandle_h, Boolean _WaitAll_B, UInt32 _TimeToWait_U32)
        {
            // Every handle must be an event; the first one that is not ends the call with -1
            // before waiting.
            WaitHandle[] pEvent_O = new WaitHandle[_Nb_i];

            for (Int32 i = 0; i < _Nb_i; i++)
            {
                pEvent_O[i] = GetObject(_pHandle_h[i]) as EventWaitHandle;
                if (pEvent_O[i] == null)
                {
                    return -1;
                }
            }
            if (_WaitAll_B)
            {
                return WaitHandle.WaitAll(pEvent_O, Timeout(_TimeToWait_U32)) ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
            }
            // WaitAny gives the index of the signaled event, which equals WAIT_OBJECT_0 + index
            // since WAIT_OBJECT_0 is 0.
            return WaitHandle.WaitAny(pEvent_O, Timeout(_TimeToWait_U32));
        }

        /************************************
         *          file mapping
         ************************************/
        /// <summary>
        /// Only page-file backed mappings (_File_h = -1): a zeroed block of _SizeLow_U32 bytes. A
        /// name already in use gives the existing block.
        /// </summary>
        public static IntPtr CreateFileMapping(Int32 _File_h, IntPtr _pAttributes_X, UInt32 _Protect_U32, UInt32 _SizeHigh_U32, UInt32 _SizeLow_U32, String _pName_c)
        {
            Object Mapping_O = null;

            lock (S_Handle_X)
            {
                // Only _SizeLow_U32 sizes the block; _File_h, _Protect_U32 and _SizeHigh_U32 are
                // not read, and an existing name keeps the size it was made with.
                if ((_pName_c == null) || !S_Name_X.TryGetValue(_pName_c, out Mapping_O))
                {
                    MAPPING Map_X = new MAPPING();
                    Map_X.Size_U32 = _SizeLow_U32;
                    Map_X.pData_h = Marshal.AllocHGlobal((Int32)_SizeLow_U32);
                    // Cleared byte by byte so a new mapping always starts as zeros.
                    for (UInt32 i = 0; i < _SizeLow_U32; i++) ((Byte*)Map_X.pData_h)[i] = 0;
                    Mapping_O = Map_X;
                    if (_pName_c != null) S_Name_X[_pName_c] = Mapping_O;
                }
                return NewHandle(Mapping_O);
            }
        }

        public static IntPtr OpenFileMapping(UInt32 _Access_U32, Boolean _Inherit_B, String _pName_c)
        {
            Object Mapping_O = null;

            lock (S_Handle_X)
            {
                // A name that belongs to an event gives IntPtr.Zero here, like an unknown name.
                if ((_pName_c != null) && S_Name_X.TryGetValue(_pName_c, out Mapping_O) && (Mapping_O is MAPPING))
                {
                    return NewHandle(Mapping_O);
                }
            }
            return IntPtr.Zero;
        }

        public static IntPtr MapViewOfFile(IntPtr _Mapping_h, UInt32 _Access_U32, UInt32 _OffsetHigh_U32, UInt32 _OffsetLow_U32, UInt32 _Nb_U32)
        {
            MAPPING Map_X = GetObject(_Mapping_h) as MAPPING;

            // Only the low offset is used; it must fall inside the block, and _Nb_U32 is not
            // checked against the remaining size.
            if ((Map_X == null) || (_OffsetLow_U32 >= Map_X.Size_U32))
            {
                return IntPtr.Zero;
            }
            lock (S_Handle_X)
            {
                S_View_X.Add(Map_X.pData_h + (Int32)_OffsetLow_U32);
            }
            return Map_X.pData_h + (Int32)_OffsetLow_U32;
        }

        /// <summary>
        /// The view is given by the low 32 bits of its address (as the callers pass it).
        /// </summary>
        public static Boolean UnmapViewOfFile(UInt32 _pView_U32)
        {
            lock (S_Handle_X)
            {
                // Every recorded view whose low 32 bits match is removed, so two views of the same
                // address both go; true when at least one was found.
                return S_View_X.RemoveAll(p => (UInt32)(UInt64)p.ToInt64() == _pView_U32) > 0;
            }
        }

        /************************************
         *          find file
         ************************************/
        /// <summary>
        /// Lists the entries of the directory of _pPattern_c that match its file part ("*.*" is
        /// every entry). Returns -1 when the directory is missing or has no match.
        /// </summary>
        public static IntPtr FindFirstFile(String _pPattern_c, out WIN32_FIND_DATA _pFindData_X)
        {
            FIND Find_X = new FIND();
            String Pattern_c = Path.GetFileName(_pPattern_c);

            _pFindData_X = new WIN32_FIND_DATA();
            try
            {
                // "C:\data\*.*" gives directory "C:\data" and pattern "*"; a missing directory
                // throws and so returns -1 like an empty match.
                Find_X.pEntry_c = Directory.GetFileSystemEntries(Path.GetDirectoryName(_pPattern_c), (Pattern_c == "*.*") ? "*" : Pattern_c);
            }
            catch
            {
                return new IntPtr(-1);
            }
            if (Find_X.pEntry_c.Length == 0)
            {
                return new IntPtr(-1);
            }
            IntPtr Find_h = NewHandle(Find_X);
            // Fills the caller's data with the first entry and moves Index_i to 1, so the caller's
            // first FindNextFile gives the second entry.
            FindNextFile(Find_h, out _pFindData_X);
            return Find_h;
        }

        public static Boolean FindNextFile(IntPtr _Find_h, out WIN32_FIND_DATA _pFindData_X)
        {
            FIND Find_X = GetObject(_Find_h) as FIND;

            _pFindData_X = new WIN32_FIND_DATA();
            // An unknown handle or a cursor past the last entry returns false with empty data.
            if ((Find_X == null) || (Find_X.Index_i >= Find_X.pEntry_c.Length))
            {
                return false;
            }
            _pFindData_X.cFileName = Path.GetFileName(Find_X.pEntry_c[Find_X.Index_i]);
            _pFindData_X.dwFileAttributes = File.GetAttributes(Find_X.pEntry_c[Find_X.Index_i]);
            Find_X.Index_i++;
            return true;
        }

        public static Boolean FindClose(IntPtr _Find_h)
        {
            // Only the handle is removed; the FIND object is dropped when no handle points to it.
            return CloseHandle(_Find_h);
        }
    }
}
