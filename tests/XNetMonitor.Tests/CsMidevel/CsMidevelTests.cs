using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using CsMidevel.MidevelCircularBuffer;
using CsMidevel.MidevelFile;
using CsMidevel.MidevelIpc;
using CsMidevel.MidevelMonoSpacedFont;
using CsMidevel.MidevelSerializator;
using Xunit;

namespace XNetMonitor.Tests.CsMidevelTests
{
    public unsafe class CsMidevelTests
    {
        const Int32 WAIT_TIMEOUT = 0x102;

        static MidevelCircularBuffer NewRing(UInt32 _Nb_U32, Boolean _Lock_B, Boolean _Snapshot_B, Boolean _Overwrite_B)
        {
            var Param_X = new MidevelCircularBuffer.BOFCIRCULARBUFFERPARAM(0) { NbMaxElement_U32 = _Nb_U32, ElementSize_U32 = 4, MultiThreadAware_B = _Lock_B, SnapshotMode_B = _Snapshot_B, Overwrite_B = _Overwrite_B };
            var Ring_O = new MidevelCircularBuffer(ref Param_X);
            Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Param_X.ErrorCode_U32);
            return Ring_O;
        }

        [Fact]
        public void CircularBufferPushPopPeekSkipWithoutLock()
        {
            var Ring_O = NewRing(3, false, false, false);
            UInt32 v;
            foreach (UInt32 i in new UInt32[] { 1, 2, 3 }) { v = i; Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Ring_O.Push((byte*)&v)); }
            v = 4;
            Assert.Equal(MidevelCircularBuffer.BOFERR_FULL, Ring_O.Push((byte*)&v));
            Assert.True(Ring_O.IsBufferOverflow());
            Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Ring_O.Peek((byte*)&v)); Assert.Equal(1u, v);
            Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Ring_O.Pop((byte*)&v)); Assert.Equal(1u, v);
            Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Ring_O.Skip());
            v = 5; Ring_O.Push((byte*)&v);                       // wraps to slot 0
            UInt32* p = stackalloc UInt32[4];
            UInt32 Nb_U32 = 0;                                    // 0 = all
            Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Ring_O.PopBuffer(ref Nb_U32, (byte*)p));
            Assert.Equal(2u, Nb_U32);
            Assert.Equal(3u, p[0]); Assert.Equal(5u, p[1]);
            Assert.Equal(MidevelCircularBuffer.BOFERR_EMPTY, Ring_O.Pop((byte*)&v));
            Ring_O.Delete();
        }

        [Fact]
        public void CircularBufferOverwriteKeepsFifoOrderAndPushBufferStoresWhatFits()
        {
            UInt32 v;
            UInt32* p = stackalloc UInt32[4];
            UInt32 Nb_U32;
            var Ring_O = NewRing(3, false, false, true);
            foreach (UInt32 i in new UInt32[] { 1, 2, 3, 4 }) { v = i; Ring_O.Push((byte*)&v); }   // 4 overwrites 1
            Ring_O.Pop((byte*)&v); Assert.Equal(2u, v);
            p[0] = 5; p[1] = 6; Nb_U32 = 2;
            Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Ring_O.PushBuffer(ref Nb_U32, (byte*)p));   // 6 overwrites 3
            Nb_U32 = 0;
            Ring_O.PopBuffer(ref Nb_U32, (byte*)p);
            Assert.Equal(new UInt32[] { 4, 5, 6 }, new[] { p[0], p[1], p[2] });
            Ring_O.Delete();

            // Without overwrite, a request is cut to the free space and that much is stored
            Ring_O = NewRing(3, false, false, false);
            v = 1; Ring_O.Push((byte*)&v);
            p[0] = 2; p[1] = 3; p[2] = 4; Nb_U32 = 3;
            Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Ring_O.PushBuffer(ref Nb_U32, (byte*)p));
            Assert.Equal(2u, Nb_U32);
            Assert.Equal(MidevelCircularBuffer.BOFERR_FULL, Ring_O.PushBuffer(ref Nb_U32, (byte*)p));
            Nb_U32 = 0;
            Ring_O.PopBuffer(ref Nb_U32, (byte*)p);
            Assert.Equal(new UInt32[] { 1, 2, 3 }, new[] { p[0], p[1], p[2] });
            Ring_O.Delete();
        }

        [Fact]
        public void CircularBufferSnapshotResyncWithLock()
        {
            var Ring_O = NewRing(400, true, false, false);
            // four threads push through the lock: nothing is lost
            Parallel.For(0, 4, t => { for (UInt32 i = 0; i < 100; i++) { UInt32 v = i; Ring_O.Push((byte*)&v); } });
            Assert.Equal(400u, Ring_O.GetNbElement());
            Ring_O.Delete();

            Ring_O = NewRing(4, true, true, true);
            UInt32 x;
            foreach (UInt32 i in new UInt32[] { 10, 20, 30, 40, 50 }) { x = i; Ring_O.Push((byte*)&x); }   // 50 overwrites 10
            Assert.True(Ring_O.IsBufferOverflow());
            Assert.Equal(4u, Ring_O.ReSync(0));                   // oldest
            Assert.Equal(MidevelCircularBuffer.BOFERR_NO_ERROR, Ring_O.Pop((byte*)&x)); Assert.Equal(20u, x);
            Ring_O.Skip();
            Ring_O.Peek((byte*)&x); Assert.Equal(40u, x);
            Ring_O.Pop((byte*)&x); Ring_O.Pop((byte*)&x); Assert.Equal(50u, x);
            Ring_O.Pop((byte*)&x); Assert.Equal(20u, x);           // snapshot reads again from the oldest
            Assert.Equal(4u, Ring_O.GetNbElement());
            Ring_O.ReSync(9);                                     // clamped to the newest
            Ring_O.Peek((byte*)&x); Assert.Equal(50u, x);
            Ring_O.Delete();
        }

        [Fact]
        public void SharedRamIsSharedByName()
        {
            String Name_c = "XNetTestRam" + Guid.NewGuid();
            var A_O = new MidevelSharedRam();
            var B_O = new MidevelSharedRam();
            Assert.True(A_O.Create(64, Name_c) != null);
            Assert.True(B_O.Open(Name_c) != null);
            A_O.WriteU8(0x12, 0);
            A_O.WriteU16(0x3456, 1);
            A_O.WriteU32(0x789ABCDE, 1);
            A_O.WriteBuffer(3, new Byte[] { 7, 8, 9 }, 8);
            A_O.WriteString("Hello", 16);
            Assert.Equal(0x12, B_O.ReadU8(0));
            Assert.Equal(0x3456, B_O.ReadU16(1));
            Assert.Equal(0x789ABCDEu, B_O.ReadU32(1));
            var Buf_U8 = new Byte[3];
            B_O.ReadBuffer(3, Buf_U8, 8);
            Assert.Equal(new Byte[] { 7, 8, 9 }, Buf_U8);
            String s;
            B_O.ReadString(out s, 5, 16);
            Assert.Equal("Hello", s);
            B_O.Close();
            A_O.Close();
            Assert.True(new MidevelSharedRam().Open(Name_c) == null);   // gone with its last user
        }

        [Fact]
        public void NamedEventsSetResetAndWait()
        {
            String Name_c = "XNetTestEvt" + Guid.NewGuid();
            var Auto_O = new MidevelEvent(false, false, Name_c);
            var Same_O = new MidevelEvent(false, false, Name_c);      // same event by name
            var Manual_O = new MidevelEvent(true, false, null);
            Assert.Equal(WAIT_TIMEOUT, Auto_O.WaitForSingleEvent(0));
            Task.Run(() => { Thread.Sleep(50); Same_O.SetEvent(); });
            Assert.Equal(0, Auto_O.WaitForSingleEvent(5000));
            Assert.Equal(WAIT_TIMEOUT, Auto_O.WaitForSingleEvent(0)); // auto reset
            Assert.True(Manual_O.SetEvent());
            Assert.Equal(0, Manual_O.WaitForSingleEvent(0));
            Assert.Equal(0, Manual_O.WaitForSingleEvent(0));          // stays set
            IntPtr[] pEvent_h = { Auto_O.mEvent_h, Manual_O.mEvent_h };
            Assert.Equal(1, MidevelEvent.WaitForMultipleEvent(2, pEvent_h, false, 0));
            Assert.Equal(WAIT_TIMEOUT, MidevelEvent.WaitForMultipleEvent(2, pEvent_h, true, 0));
            Same_O.SetEvent();
            Assert.Equal(0, MidevelEvent.WaitForMultipleEvent(2, pEvent_h, true, 0));
            Assert.True(Manual_O.ResetEvent());
            Assert.Equal(WAIT_TIMEOUT, Manual_O.WaitForSingleEvent(10));
            Auto_O.Delete(); Same_O.Delete(); Manual_O.Delete();
            Assert.False(Auto_O.SetEvent());
        }

        [Fact]
        public void DirectoryWalkGivesFilesAndSizes()
        {
            String Dir_c = Path.Combine(Path.GetTempPath(), "XNetDir" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(Dir_c, "sub", "deep"));
            File.WriteAllBytes(Path.Combine(Dir_c, "a.txt"), new Byte[10]);
            File.WriteAllBytes(Path.Combine(Dir_c, "sub", "b.bin"), new Byte[20]);
            File.WriteAllBytes(Path.Combine(Dir_c, "sub", "deep", "c"), new Byte[5]);
            try
            {
                var Dir_O = new MidevelDir(Dir_c);
                Int32 NbFile_i, NbDir_i;
                Assert.Equal(35, Dir_O.GetDirSize(true, out NbFile_i, out NbDir_i));
                Assert.Equal(3, NbFile_i); Assert.Equal(2, NbDir_i);
                Assert.Equal(10, Dir_O.GetDirSize(false, out NbFile_i, out NbDir_i));

                String[] pDir_c, pFn_c; UInt32[] pSize_U32;
                Assert.Equal(3, Dir_O.GetDirFileContent(true, 10, out pDir_c, out pFn_c, out pSize_U32));
                Int32 c = Array.IndexOf(pFn_c, "c");
                Assert.Equal(Path.Combine("sub", "deep"), pDir_c[c]);
                Assert.Equal(5u, pSize_U32[c]);
                Assert.Equal(20u, pSize_U32[Array.IndexOf(pFn_c, "b.bin")]);
                Assert.Equal(2, Dir_O.GetDirFileContent(true, 2, out pDir_c, out pFn_c, out pSize_U32));   // capped

                String[] pTree_c;
                Assert.Equal(2, Dir_O.GetDirTreeContent(true, 10, out pTree_c));
                Assert.Contains(Path.Combine("sub", "deep"), pTree_c);

                var Top_O = new SortedDictionary<String, Boolean>();
                Boolean IsDir_B;
                for (String Fn_c = Dir_O.GetNextFile(out IsDir_B); Fn_c != ""; Fn_c = Dir_O.GetNextFile(out IsDir_B)) Top_O[Fn_c] = IsDir_B;
                Assert.Equal(new[] { "a.txt", "sub" }, Top_O.Keys);
                Assert.Equal(new[] { false, true }, Top_O.Values);
                Dir_O.Delete();
            }
            finally { Directory.Delete(Dir_c, true); }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RECORD
        {
            public Int32 Id_i;
            public Double Value_d;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)] public String Name_c;
        }

        [Fact]
        public void BinaryStructureFileAndSerializatorRoundTrip()
        {
            var Rec_X = new RECORD { Id_i = -7, Value_d = 3.25, Name_c = "probe" };
            Byte[] Raw_U8 = MidevelSerializator.Encode(Rec_X);
            Assert.Equal(20, Raw_U8.Length);
            Assert.Equal(Rec_X, (RECORD)MidevelSerializator.Decode(Raw_U8, 0, Raw_U8.Length, typeof(RECORD)));
            var Big_U8 = new Byte[24];
            MidevelSerializator.Encode(Rec_X, Big_U8);
            Assert.Equal(Raw_U8, Big_U8.Take(20).ToArray());
            Assert.Null(MidevelSerializator.Decode(Raw_U8, 4, 20, typeof(RECORD)));   // runs past the end

            String Fn_c = Path.GetTempFileName();
            try
            {
                Assert.True(MidevelBinaryFile.WriteBinaryStructure(Fn_c, Rec_X));
                Assert.Equal(Rec_X, (RECORD)MidevelBinaryFile.ReadBinaryStructure(Fn_c, typeof(RECORD)));
            }
            finally { File.Delete(Fn_c); }
        }

        [Fact]
        public void ByteSwap()
        {
            Assert.Equal(0x44332211u, MidevelByteSwap.Swap32bitsValue(0x11223344u));
            Assert.Equal(unchecked((Int32)0xFEFFFFFF), MidevelByteSwap.Swap32bitsValue(-2));
            Assert.Equal((UInt16)0x3412, MidevelByteSwap.Swap16bitsValue((UInt16)0x1234));
        }

        [Fact]
        public void MonoSpacedFontDrawsTextIntoABitmap()
        {
            var Font_O = new MidevelMonoSpacedFont("Courier New", 10, Color.White, Color.Black, 8, 14, 0, 0);
            using (var Bmp_O = new Bitmap(40, 14))
            {
                using (var Graphics_O = Graphics.FromImage(Bmp_O))
                {
                    Graphics_O.Clear(Color.Blue);
                    Assert.True(Font_O.DrawString(Graphics_O, 8, 0, "W "));
                    Assert.False(Font_O.DrawString(Graphics_O, 0, 0, null));
                }
                Int32 White_i = 0, Black_i = 0;
                for (Int32 y = 0; y < 14; y++)
                    for (Int32 x = 0; x < 40; x++)
                    {
                        Color c = Bmp_O.GetPixel(x, y);
                        if (x < 8 || x >= 24) { Assert.Equal(Color.Blue.ToArgb(), c.ToArgb()); continue; }   // untouched
                        if (c.R > 128) { Assert.True(x < 16); White_i++; } else if (c.B < 128) Black_i++;
                    }
                Assert.True(White_i > 5);                          // the W's strokes, the space is blank
                Assert.True(Black_i > 8 * 14);
            }
            Font_O.Delete();
        }

        [Fact]
        public void UninstallSwitchAbsentLetsTheProgramGoOn()
        {
            Assert.False(MidevelUninstall.CheckUninstall(new[] { "-x", "127.0.0.1" }));
        }
    }
}
