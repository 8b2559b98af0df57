/*
 * Lists and downloads files from one device over FTP, using the IP address given to the
 * constructor. s_GetInfo supplies the entries to extract as ExtractLogInfo values.
 * getFileNamesToExtract lists one entry's remote source folder through CFTP.List and splits the
 * result into directory names and file names that pass the entry's name filters. ExtractFile then
 * fetches a single file through CFTP.Download.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenroLin.TorbetorXserver
{
    public class CExtractLog
    {
        private string m_IPAddress_s;

        public CExtractLog(string _IPAddress_s)
        {
            m_IPAddress_s = _IPAddress_s;
        }

        /// <summary>
        /// Returns a new list holding one boxed ExtractLogInfo: the remote DATA folder, target
        /// "DATA", empty start and end filters (so any file name passes), and the recursive flag
        /// set. Callers must cast each item back to the struct.
        /// </summary>
        public static ArrayList s_GetInfo()
        {
            ArrayList _SourceTargetList = new ArrayList();

            ExtractLogInfo _ExtractLogInfo_O;
            _ExtractLogInfo_O.m_Src_s = "/C/LSMCE/DATA/";
            _ExtractLogInfo_O.m_Trg_s = "DATA";
            _ExtractLogInfo_O.m_Start_O = "";
            _ExtractLogInfo_O.m_End_O = "";
            _ExtractLogInfo_O.m_Recursive = true;
            _SourceTargetList.Add(_ExtractLogInfo_O);
           
            return _SourceTargetList;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_ExtractLogInfo_O"></param>
        /// <param name="_FileNames_O"></param>
        /// <param name="_DirectoryNames_O"></param>
        /// <param name="_error_s"></param>
        /// <returns></returns>
        public bool getFileNamesToExtract(ExtractLogInfo _ExtractLogInfo_O, ref ArrayList _FileNames_O, ref ArrayList _DirectoryNames_O, ref string _error_s)
        {
            _error_s = "";
            try
            {
                ExtractLogInfo myExtractLogInfo = _ExtractLogInfo_O;
                string myPath = "ftp://USERNAME:PASSWORD@" + m_IPAddress_s + myExtractLogInfo.m_Src_s;
                ArrayList myFolders = null;
                string myError = "";

                if (CFTP.List(myPath, ref myFolders, ref myError))
                {
                    // The output lists are replaced only after a successful listing; on failure
                    // the caller's lists are left as passed.
                    _FileNames_O = new ArrayList();
                    _DirectoryNames_O = new ArrayList();
                    foreach (String myF in myFolders)
                    {
                        // The name is the text after the last space of each listing line, so only
                        // the final word is kept. Lines with no space, or ending in a space, are
                        // skipped.
                        int myBlankPos = myF.LastIndexOf(' ');
                        if (myBlankPos >= 0 && myBlankPos + 1 < myF.Length)
                        {
                            string myName = myF.Substring(myBlankPos + 1, myF.Length - myBlankPos - 1);

                            // Lines containing the "<DIR>" marker count as directories and bypass
                            // the name filters.
                            if (myF.Contains("<DIR>"))
                            {
                                _DirectoryNames_O.Add(myName);
                            }
                            else
                            {
                                // Matching ignores case. With start "log" and end ".txt",
                                // "LOG_01.TXT" is accepted and "log_01.csv" is not. If only one
                                // pattern is set, only that one is tested; with neither set, every
                                // file passes.
                                if (myExtractLogInfo.m_Start_O != "" && myExtractLogInfo.m_End_O != "")
                                {
                                    if (myName.StartsWith(myExtractLogInfo.m_Start_O, true, null) && myName.EndsWith(myExtractLogInfo.m_End_O, true, null))
                                    {
                                        _FileNames_O.Add(myName);
                                    }
                                }
                                else if (myExtractLogInfo.m_Start_O != "")
                                {
                                    if (myName.StartsWith(myExtractLogInfo.m_Start_O, true, null))
                                    {
                                        _FileNames_O.Add(myName);
                                    }
                                }
                                else if (myExtractLogInfo.m_End_O != "")
                                {
                                    if (myName.EndsWith(myExtractLogInfo.m_End_O, true, null))
                                    {
                                        _FileNames_O.Add(myName);
                                    }
                                }
                                else
                                {
                                    _FileNames_O.Add(myName);
                                }
                            }
                        }
                    }
                }
                else
                {
                    _error_s = myError;
                }
            }
            catch (UnauthorizedAccessException myUnauthorizedAccessException)
            {
                _error_s = myUnauthorizedAccessException.Message;
            }
            // Success means no error text was recorded, whether by a failed listing or by the
            // caught exception.
            return _error_s == "";
        }

        /// <summary>
        /// Method to download a file into the target directory
        /// </summary>
        /// <param name="_TargetSubDirectory_s"></param>
        /// <param name="_fileName_s"></param>
        /// <param name="_error_s"></param>
        /// <returns></returns>
        public bool ExtractFile(string _TargetSubDirectory_s, string _fileName_s, ref string _error_s)
        {
            // The file name goes straight after the root "/", so _fileName_s must include any
            // folder path relative to the FTP root.
            string myPath = "ftp://USERNAME:PASSWORD@" + m_IPAddress_s + "/" + _fileName_s;
            return CFTP.Download(myPath, _TargetSubDirectory_s, ref _error_s);
        }
    }

    /// <summary>
    /// One extraction entry: a remote source path, a local target name, an optional name prefix and
    /// suffix (empty means no filter), and a recursive flag.
    /// </summary>
    public struct ExtractLogInfo
    {
        public string m_Src_s;
        public string m_Trg_s;
        public string m_Start_O;
        public string m_End_O;
        public bool m_Recursive;
    }
}
