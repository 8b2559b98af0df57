/*
 * Walks the directory given at construction in two ways: a Win32 find handle that hands out entry
 * names one at a time, and DirectoryInfo-based methods that total sizes or fill fixed-size arrays
 * of files and subdirectories, recursing into subdirectories when asked. The find handle is opened
 * in the constructor, advanced by GetNextFile, and closed either when the enumeration ends or by
 * Delete, which the finalizer also calls. Each Get... method builds a DirectoryInfo for the stored
 * path, resets its counters or index, then hands off to a recursive worker that shares the index
 * through a ref parameter.
 */
using System;
using CsMidevel.MidevelWin32;
using System.IO;

namespace CsMidevel.MidevelFile
{
    public class MidevelDir
    {
        /************************************
         *          private attribute
         ************************************/
        private String                             mpDir_c;
        /// <summary>
        /// -1 marks "no open handle"; FindFirstFile returns this value on failure, and every handle
        /// check in the class compares with it.
        /// </summary>
        private IntPtr                             mFindHandle_h = new IntPtr(-1);
        /// <summary>
        /// Holds the entry GetNextFile will return next; FindFirstFile fills it with the first
        /// entry and each FindNextFile overwrites it.
        /// </summary>
        private MidevelWin32.MidevelWin32.WIN32_FIND_DATA mFindData_X    = new MidevelWin32.MidevelWin32.WIN32_FIND_DATA();

        /************************************
         *          public methode
         ************************************/
        public MidevelDir(String _pDir_c)
        {
            // search all file of dir
            mpDir_c = _pDir_c;
            mFindHandle_h = MidevelWin32.MidevelWin32.FindFirstFile(mpDir_c + "/*.*", out mFindData_X);		
        }

        ~MidevelDir()
        {
            Delete();
        }

        public void Delete()
        {
            // Resetting to -1 after FindClose makes a second Delete, such as the finalizer's after
            // an explicit call, do nothing.
            if(mFindHandle_h!=new IntPtr(-1))
            {
                MidevelWin32.MidevelWin32.FindClose(mFindHandle_h);
                mFindHandle_h = new IntPtr(-1);
            }
        }

        /// <summary>
        /// Returns the total byte length of the files in _DirInfo_O and, when _Recursive_B is true,
        /// of all nested subdirectories. The ref counters are only added to, so callers start them
        /// at zero, as GetDirSize does.
        /// </summary>
        public Int64 DirSize(DirectoryInfo _DirInfo_O,Boolean _Recursive_B,
                             ref Int32 _pNbFile_i,ref Int32 _pNbDir_i)
        {
            Int64 DirLength_i=0;

            // compute size of directory
            FileInfo[] FileInfo_O= _DirInfo_O.GetFiles();
            foreach (FileInfo FileInfo_E in FileInfo_O)
            {
                DirLength_i += FileInfo_E.Length;
                _pNbFile_i++;
            }
            // recursive ==> add subdirectory size
            if (_Recursive_B==true)
            {
                DirectoryInfo[] DirInfo_O = _DirInfo_O.GetDirectories();
                foreach (DirectoryInfo DirInfo_E in DirInfo_O)
                {
                    // Each subdirectory is counted before the recursive call adds its own files
                    // and subdirectories.
                    _pNbDir_i++;
                    DirLength_i += DirSize(DirInfo_E,_Recursive_B,ref _pNbFile_i,ref _pNbDir_i);
                }
            }
            return DirLength_i;
        }

        /// <summary>
        /// Fills the arrays from position _pIndex_i onward and returns how many entries this call
        /// and its recursive calls added. The shared index lets nested calls continue where the
        /// parent stopped.
        /// </summary>
        public Int32 DirFileContent(DirectoryInfo _DirInfo_O,Boolean _Recursive_B,
                                    ref Int32 _pIndex_i,Int32 _NbMaxFile_i,
                                    String[] _pDir_c,String[] _pFn_c,UInt32[] pFileSize_U32)
        {
            Int32 NbFile_i=0;

            // compute directory file content
            FileInfo[] FileInfo_O= _DirInfo_O.GetFiles();
            foreach (FileInfo FileInfo_E in FileInfo_O)
            {
                // Once the index reaches _NbMaxFile_i, this level returns at once without visiting
                // its subdirectories, and any later call adds nothing, so writes stay inside the
                // arrays.
                if(_pIndex_i<_NbMaxFile_i)
                {
                    // With mpDir_c "C:\data" and file "C:\data\sub\a.txt", Idx_i is 11 and
                    // DirLen_i is 4, giving directory "sub" and name "a.txt". For "C:\data\a.txt",
                    // DirLen_i is 0, so the else branch stores the full directory name instead.
                    Int32 Idx_i     = FileInfo_E.FullName.LastIndexOf(Path.DirectorySeparatorChar);
                    Int32 DirLen_i  = Idx_i-this.mpDir_c.Length;
                    // The prefix comparison ignores case; a file whose path does not start with
                    // the stored directory also falls back to the absolute directory name.
                    if((DirLen_i>0) && (Idx_i>0) &&
                       (String.Compare(mpDir_c,0,FileInfo_E.FullName,0,mpDir_c.Length,true)==0))
                    {
                        _pDir_c[_pIndex_i]  = FileInfo_E.FullName.Substring(mpDir_c.Length+1,DirLen_i-1);
                        _pFn_c[_pIndex_i]   = FileInfo_E.FullName.Substring(Idx_i+1,FileInfo_E.FullName.Length-Idx_i-1);
                    }
                    else
                    {
                        _pDir_c[_pIndex_i]  = FileInfo_E.DirectoryName;
                        _pFn_c[_pIndex_i]   = FileInfo_E.Name;
                    }
                    // The length is stored as UInt32 through an unchecked cast.
                    pFileSize_U32[_pIndex_i]= (UInt32)FileInfo_E.Length;
                    NbFile_i++;
                    _pIndex_i++;
                }
                else
                {
                    return NbFile_i;
                }
            }
            // recursive ==> subdir content
            if(_Recursive_B==true)
            {
                DirectoryInfo[] DirInfo_O = _DirInfo_O.GetDirectories();
                foreach (DirectoryInfo DirInfo_E in DirInfo_O)
                {
                    NbFile_i += DirFileContent(DirInfo_E,_Recursive_B,ref _pIndex_i,_NbMaxFile_i,_pDir_c,_pFn_c,pFileSize_U32);
                }
            }
            return NbFile_i;
        }

        /// <summary>
        /// Writes subdirectory paths, relative to the stored directory, into _pDirTree_c starting
        /// at _pIndex_i, and returns how many this call and its recursion added.
        /// </summary>
        public Int32 DirTreeContent(DirectoryInfo _DirInfo_O,Boolean _Recursive_B,
                                    ref Int32 _pIndex_i,Int32 _NbMaxDir_i,
                                    String[] _pDirTree_c)
        {
            Int32 NbDir_i=0;

            // compute directory tree content
            DirectoryInfo[] DirInfo_O = _DirInfo_O.GetDirectories();
            // All direct children of a level are listed before the recursion below adds their
            // descendants, for example "a", "b", then "a\x", "b\y".
            foreach (DirectoryInfo DirInfo_E in DirInfo_O)
            {
                if(_pIndex_i<_NbMaxDir_i)
                {
                    Int32 DirLen_i  = DirInfo_E.FullName.Length-this.mpDir_c.Length;
                    if((DirLen_i>0) && 
                       (String.Compare(mpDir_c,0,DirInfo_E.FullName,0,mpDir_c.Length,true)==0))
                    {
                        // With mpDir_c "C:\data" and "C:\data\sub\x", DirLen_i is 6 and the entry
                        // becomes "sub\x".
                        _pDirTree_c[_pIndex_i] = DirInfo_E.FullName.Substring(mpDir_c.Length+1,DirLen_i-1);
                    }
                    else
                    {
                        _pDirTree_c[_pIndex_i] = DirInfo_E.FullName;
                    }
                    NbDir_i++;
                    _pIndex_i++;
                }
                else
                {
                    // Reaching _NbMaxDir_i ends this level before its recursion, as in
                    // DirFileContent.
                    return NbDir_i;
                }
            }
            // recursive ==> subdir content
            if(_Recursive_B==true)
            {
                DirectoryInfo[] DirTmp_O = _DirInfo_O.GetDirectories();
                foreach (DirectoryInfo DirInfo_E in DirTmp_O)
                {
                    NbDir_i += DirTreeContent(DirInfo_E,_Recursive_B,ref _pIndex_i,_NbMaxDir_i,_pDirTree_c);
                }
            }
            return NbDir_i;
        }

        public Int64 GetDirSize(Boolean _Recursive_B,out Int32 _pNbFile_i,out Int32 _pNbDir_i)
        {
            // instaciate DirectoryInfo of mpDir_c
            DirectoryInfo DirInfo_O=new DirectoryInfo(mpDir_c);

            _pNbFile_i = 0;
            _pNbDir_i  = 0;
            return DirSize(DirInfo_O,_Recursive_B,ref _pNbFile_i,ref _pNbDir_i);
        }

        public Int32 GetDirTreeContent(Boolean _Recursive_B,Int32 _NbMaxDir_i,out String[] _pDirTree_c)
        {
            Int32 Index_i;

            // instaciate DirectoryInfo of mpDir_c
            DirectoryInfo DirInfo_O=new DirectoryInfo(mpDir_c);

            // The array gets _NbMaxDir_i slots; slots past the returned count stay null.
            _pDirTree_c = new String[_NbMaxDir_i];
            Index_i     = 0;
            return DirTreeContent(DirInfo_O,_Recursive_B,ref Index_i,_NbMaxDir_i,_pDirTree_c);
        }

        public Int32 GetDirFileContent(Boolean _Recursive_B,Int32 _NbMaxFile_i,
                                       out String[] _pDir_c,out String[] _pFn_c,out UInt32[] pFileSize_U32)
        {
            Int32 Index_i;

            // instaciate DirectoryInfo of mpDir_c
            DirectoryInfo DirInfo_O=new DirectoryInfo(mpDir_c);

            // Each array gets _NbMaxFile_i slots; only as many as the returned count are filled,
            // and the rest stay at their defaults.
            _pDir_c     = new String[_NbMaxFile_i];
            _pFn_c      = new String[_NbMaxFile_i];
            pFileSize_U32=new UInt32[_NbMaxFile_i];

            Index_i     = 0;
            return DirFileContent(DirInfo_O,_Recursive_B,ref Index_i,_NbMaxFile_i,_pDir_c,_pFn_c,pFileSize_U32);
        }

        /// <summary>
        /// Returns the entry name held from the previous find call and then advances the handle, so
        /// the first call yields the entry found by the constructor. An empty string means there
        /// are no more entries or no valid handle; _IsDir_B is true when the returned entry has the
        /// directory attribute.
        /// </summary>
        public String GetNextFile(out Boolean _IsDir_B)
        {
            String pFn_c;
            Boolean Ret_B;

            _IsDir_B = false;
            if(mFindHandle_h!=new IntPtr(-1))
            {
                if((mFindData_X.cFileName != ".") && 
                   (mFindData_X.cFileName != ".."))
                {
                    if ((mFindData_X.dwFileAttributes & System.IO.FileAttributes.Directory)!=0)
                    {
                        _IsDir_B = true;
                    }
                    pFn_c = mFindData_X.cFileName;
                    // Advancing after copying the name keeps mFindData_X one entry ahead. When no
                    // entry is left, the handle is closed and reset, so the next call returns "".
                    Ret_B = MidevelWin32.MidevelWin32.FindNextFile(mFindHandle_h, out mFindData_X);
                    if(Ret_B==false)
                    {
                        MidevelWin32.MidevelWin32.FindClose(mFindHandle_h);
                        mFindHandle_h = new IntPtr(-1);
                    }
                }
                else
                {
                    // "." and ".." are skipped by advancing and calling GetNextFile again, so
                    // these names are never returned.
                    Ret_B = MidevelWin32.MidevelWin32.FindNextFile(mFindHandle_h, out mFindData_X);
                    if(Ret_B==true)
                    {
                        // next request
                        pFn_c = GetNextFile(out _IsDir_B);
                    }
                    else
                    {
                        MidevelWin32.MidevelWin32.FindClose(mFindHandle_h);
                        mFindHandle_h = new IntPtr(-1);
                        pFn_c = "";              
                    }
                }
            }
            else
            {
                pFn_c = "";
            }

            return pFn_c;
        }
    }
}
