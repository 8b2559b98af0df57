using System;
using System.Net;
using System.IO;
using System.Collections;
using System.Text;


namespace CsMidevel.MidevelFtp
{
    /// <summary>
    /// A FTP client's class.
    /// </summary>
    /// <remarks>
    /// <para>Provides interface to the basic FTP operations.</para>
    /// </remarks>
    public class MidevelFtpClient
    {
        /// <summary>
        /// Hostname  (FQDN) Der Server der Remote seite ohne Protokollangabe.
        /// </summary>
        private string mHostName_O = "";
        /// <summary>
        /// Benutzername.
        /// </summary>
        private string mUserName_O = "";
        /// <summary>
        /// Passwort.
        /// </summary>
        private string mPassword_O = "";
        /// <summary>
        /// Das Verzeichnis welches z.z. als Arbeitsverzeichnis verwendet wird.
        /// Format /PathLevel1/PathLevel2 usw.
        /// </summary>
        /// <remarks>
        /// Standard ist das Stammverzeichnis (Root)
        /// </remarks>
        private string mCurrentDirectory_O = "/";
		
		
        /// <summary>
        /// Der FTP Server den dieser kleine Client benutzen will.
        /// </summary>
        public string HostName_O
        {
            get { return mHostName_O; }
            set { mHostName_O = value; }
        }
		
        /// <summary>
        /// Der Benutzername der fuer den FTP Zugriff benotigt wird.
        /// </summary>
        public string UserName_O
        {
            get { return mUserName_O; }
            set { mUserName_O = value; }
        }
		
        /// <summary>
        /// Das zugehörige Passwort zum FTP-Zugriff.
        /// </summary>
        public string Password_O
        {
            get { return mPassword_O; }
            set { mPassword_O = value; }
        }
		
        public string CurrentDirectory_O
        {
            get { return mCurrentDirectory_O; }
            set { mCurrentDirectory_O = value; }
        }
		
		
        /// <summary>
        /// Construktor der Klasse FtpClient.
        /// </summary>
        public MidevelFtpClient()
        {
        }
		
        /// <summary>
        /// Konstruktor der Klasse FtpClient.
        /// </summary>
        /// <param name="_HostName_O">
        /// Host Name des FTP Servers.
        /// </param>
        public MidevelFtpClient(string _HostName_O)
        {
            this.mHostName_O = _HostName_O;
        }
		
        /// <summary>
        /// Konstruktor der Klasse FtpClient.
        /// </summary>
        /// <param name="_HostName_O">
        /// Der Name des Hostcomputers.
        /// </param>
        /// <param name="_UserName_O">
        /// Der Benutzername mit dem auf den FTP Server zugegriffen werden soll.
        /// </param>
        /// <param name="_Password_O">
        /// Das Passwort mit dem der Anwender sich beim FTP Server anmelden will.
        /// </param>
        public MidevelFtpClient(string _HostName_O, string _UserName_O, string _Password_O)
        {
            this.mHostName_O = _HostName_O;
            this.mUserName_O = _UserName_O;
            this.mPassword_O = _Password_O;
        }
		
		
		
        /// <summary>
        /// Download file from FTP server.
        /// </summary>
        /// <param name="_ServerFileName_O">
        /// Der Name der Datei auf dem FTP Server die heruntergeladen werden soll.
        /// </param>
        /// <param name="_LocalFileName_O">
        /// Der Name den die lokale Datei erhalten soll.
        /// </param>
        /// <param name="_Overwrite_B">
        /// Sollte eine Datei bereits lokal existieren soll diese dann, wenn dieser 
        /// Parameter auf True gesetzt ist, ueberschrieben werden.
        /// </param>
        /// <returns>
        /// Boolean
        /// True  => Das Herunterladen hat geklappt.
        /// False => Es ist irgendwo auf dem Weg etwas schief gelaufen. 
        /// </returns>
        public bool Download(string _ServerFileName_O, string _LocalFileName_O, bool _Overwrite_B)
        {
            bool boReturn_B = false;
            FileInfo mLocalFileInfo = null;
			
            try
            {
                mLocalFileInfo = new FileInfo(_LocalFileName_O);
                boReturn_B = this.Download(_ServerFileName_O, mLocalFileInfo, _Overwrite_B);
            }
            catch (Exception)
            {
                boReturn_B = false;
            }
			
            return boReturn_B;
        }
		
        /// <summary>
        /// Download a file from a FTP server.
        /// </summary>
        /// <param name="_ServerFileName_O">
        /// Der Name (und falls nötig der zusätzliche Pfad) der Datei.
        /// </param>
        /// <param name="_LocalFileInfo_O">
        /// Die Datei in eine FileInfo
        /// </param>
        /// <param name="_Overwrite_B">
        /// Soll im Falle sie bereits lokal existiert diese Überschrieben werden.
        /// </param>
        /// <returns>
        /// Boolean.
        /// True  => Herunterladen hat geklappt.
        /// False => Irgendwo ist ein Fehler aufgetreten. (Leider wird nicht gesagt)
        /// </returns>
        public bool Download(string _ServerFileName_O, FileInfo _LocalFileInfo_O, bool _Overwrite_B)
        {
            bool boReturn_B = true;
            string mFilePath_O = "";
            FtpWebRequest mFtpRequest = null;
            FtpWebResponse mFtpResponse = null;
            Stream mFTPStream = null;
            FileStream mFileStream = null;
			
            byte[] mBuffer = new byte[2047];
            int mBufferCount = 0;
			
            // These checks only clear the flag, so the path is still built and no request is sent.
            // A missing local file or a blank server name yields false without touching the
            // network.
            if (_LocalFileInfo_O.Exists && !_Overwrite_B)
            {
                boReturn_B = false;
            }
            if (_ServerFileName_O.Trim() == "")
            {
                boReturn_B = false;
            }
			
            if (_ServerFileName_O.Contains("/"))
            {
                mFilePath_O = _ServerFileName_O;
            }
            else
            {
                // A name without "/" is appended directly to mCurrentDirectory_O, so the current
                // directory must end with "/". Example: "/in/" + "a.txt" gives "/in/a.txt", but
                // "/in" + "a.txt" gives "/ina.txt".
                mFilePath_O = mCurrentDirectory_O + _ServerFileName_O;
            }
			
            if (boReturn_B)
            {
                mFtpRequest = this.CreateRequest(mFilePath_O);
                mFtpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                // Binary mode: the server translates no line endings, so the bytes match the
                // remote file.
                mFtpRequest.UseBinary = true;
                mFtpRequest.Proxy = null;
				
                // GetResponse and the file open sit outside the try, so a server or local I/O
                // error here throws to the caller. The string overload catches it, but the
                // FileInfo overload does not.
                mFtpResponse = (FtpWebResponse)mFtpRequest.GetResponse();
                mFTPStream = mFtpResponse.GetResponseStream();
                // FileMode.Create truncates an existing file. That is only reached when overwrite
                // was allowed or the file did not exist.
                mFileStream = _LocalFileInfo_O.Open(FileMode.Create, FileAccess.Write, FileShare.Read);
				
                try
                {
					
                    do
                    {
                        mBufferCount = mFTPStream.Read(mBuffer, 0, mBuffer.Length);
                        mFileStream.Write(mBuffer, 0, mBufferCount);
                    }
                    while (!(mBufferCount == 0));
					
                    mFTPStream.Close();
                    mFileStream.Flush();
                    mFileStream.Close();
                }
                catch (Exception)
                {
                    mFileStream.Close();
                    // A failed transfer removes the partial local file, so a false result never
                    // leaves a truncated copy behind.
                    _LocalFileInfo_O.Delete();
                    boReturn_B = false;
                }
                finally
                {
                    if (mFtpResponse != null)
                    {
                        mFtpResponse.Close();
                    }
                }
				
            }
			
            return boReturn_B;
        }
		
        /// <summary>
        /// _ServerDir_O is not used. The test only checks that a login plus PWD on the host
        /// succeeds, and any exception gives false.
        /// </summary>
        public bool TestFTPConnection(string _ServerDir_O)
        {
            bool boReturn_B = true;
            FtpWebRequest mFtpRequest = null;
            FtpWebResponse mFtpResponse = null;
			
            mFtpRequest = this.CreateRequest("");
			
            mFtpRequest.Method = WebRequestMethods.Ftp.PrintWorkingDirectory;
            mFtpRequest.UseBinary = true;
            mFtpRequest.Proxy = null;
			
            try
            {
                mFtpResponse = (FtpWebResponse)mFtpRequest.GetResponse();
                mFtpResponse.Close();
				
            }
            catch (Exception)
            {
                boReturn_B = false;
            }
			
            return boReturn_B;
        }
		
        /// <summary>
        /// Datei zum FTPServer uebertragen.
        /// </summary>
        /// <param name="_LocalFileName_O">
        /// Der Name der Datei auf der Lokalen Maschine.
        /// </param>
        /// <param name="_ServerFileName_O">
        /// Der Name den die Datei auf dem Server haben soll.
        /// </param>
        /// <returns>
        /// Boolean True (wenn es geklappt hat) sonst
        /// ein False wenn etwas ueber den Jordan ging.
        /// </returns>
        public bool Upload(string _LocalFileName_O, string _ServerFileName_O)
        {
            bool boReturn_B = false;
            FileInfo mLocalFileInfo = null;
			
            if (File.Exists(_LocalFileName_O))
            {
				
                mLocalFileInfo = new FileInfo(_LocalFileName_O);
                boReturn_B = this.Upload(mLocalFileInfo, _ServerFileName_O);
				
            }
			
            return boReturn_B;
        }
		
        /// <summary>
        /// Eine Datei zum aktuellen Verzeichnis auf servre hochladen.
        /// </summary>
        /// <param name="_LocalFileInfo_O">
        /// Die Datei auf dem Client
        /// </param>
        /// <param name="_ServerFileName_O">
        /// Ein neuer Name für die Datei (Kann auch ein komplett neuer Pfad sein)
        /// </param>
        /// <returns>
        /// Boolean True (wenn es geklappt hat) sonst
        /// ein False wenn etwas ueber den Jordan ging.
        /// </returns>
        public bool Upload(FileInfo _LocalFileInfo_O, string _ServerFileName_O)
        {
			
            bool boReturn_B = true;
            string mFilePath_O = "";
            FtpWebRequest mFtpRequest = null;
            FtpWebResponse mFtpResponse = null;
            Stream mUploadStream = null;
            FileStream mFileStream = null;
			
            byte[] mBuffer = new byte[2048];
            int mBufferCount = 0;
			
            // A blank server name uploads under the local file's own name into the current
            // directory.
            if (_ServerFileName_O.Trim() == "")
            {
                mFilePath_O = mCurrentDirectory_O + _LocalFileInfo_O.Name;
            }
            else
            {
                if (_ServerFileName_O.Contains("/"))
                {
                    mFilePath_O = _ServerFileName_O;
                }
                else
                {
                    mFilePath_O = mCurrentDirectory_O + _ServerFileName_O;
                }
            }

            mFtpRequest = this.CreateRequest(mFilePath_O);
            mFtpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            mFtpRequest.UseBinary = true;
            mFtpRequest.Proxy = null;
            // ContentLength is taken from the local file before it is opened. If the file changes
            // in between, the sent length may differ.
            mFtpRequest.ContentLength = _LocalFileInfo_O.Length;
			
            // OpenRead is outside the try, so a missing or locked file throws to the caller. The
            // string overload checks File.Exists first, but the FileInfo overload does not.
            mFileStream = _LocalFileInfo_O.OpenRead();
			
            try
            {
                mUploadStream = mFtpRequest.GetRequestStream();
				
                do
                {
                    mBufferCount = mFileStream.Read(mBuffer, 0, mBuffer.Length);
                    mUploadStream.Write(mBuffer, 0, mBufferCount);
                }
                while (!(mBufferCount == 0));
				
                // The request stream must be closed before GetResponse, because the server only
                // confirms the upload after the data stream ends.
                mUploadStream.Flush();
                mUploadStream.Close();
				
                mFtpResponse = this.SendRequest(mFtpRequest);
				
                mFtpResponse.Close();
            }
            catch (Exception)
            {
                boReturn_B = false;
            }
            finally
            {
                if (mFileStream != null)
                {
                    mFileStream.Close();
                }
            }
			
            return boReturn_B;
        }
		
        private FtpWebRequest CreateRequest(string _Uri_O)
        {
			
            FtpWebRequest mReturn_O = null;
            Uri mUri = null;
			
            if (_Uri_O == "")
            {
                // An empty path makes a URI to the host itself, with no path. Only
                // TestFTPConnection passes "".
                _Uri_O = "ftp://" + mHostName_O;
            }
            else
            {
                _Uri_O = "ftp://" + mHostName_O + "/" + "%2f" + _Uri_O.Substring(1);
            }
			
            //Überprüfung ob die vorgegebene URL auch korrekt ist.
            mUri = new Uri(_Uri_O, UriKind.Absolute);
			
            mReturn_O = (FtpWebRequest)FtpWebRequest.Create(mUri);
            mReturn_O.Credentials = this.GetCredentials();
            // A timeout of -1 means infinite, so an unresponsive server blocks the calling thread
            // indefinitely.
            mReturn_O.Timeout = -1;
            // KeepAlive lets the framework reuse the control connection for later requests to the
            // same host and credentials.
            mReturn_O.KeepAlive = true;
			
            return mReturn_O;
        }
		
        private ICredentials GetCredentials()
        {
            ICredentials mCredentials = null;
			
            mCredentials = new NetworkCredential(mUserName_O, mPassword_O);
            return mCredentials;
        }
		
        private FtpWebResponse SendRequest(FtpWebRequest _FtpRequest_O)
        {
			
            return (FtpWebResponse)_FtpRequest_O.GetResponse();
			
        }
		
        /// <summary>
        /// Antwort vom FTPServer als String auslesen.
        /// </summary>
        /// <param name="_FtpResponse_O">
        /// Die Antwort vom Server.
        /// </param>
        /// <returns>
        /// String.
        /// </returns>
        public string GetStringResponse(FtpWebResponse _FtpResponse_O)
        {
            string mReturn_O = "";
            Stream mResponseStream = null;
            Encoding mEnc_O = null;
            StreamReader mResponseReader_O = null;
			
            mResponseStream = _FtpResponse_O.GetResponseStream();
			
            // The listing is decoded as ISO-8859-1, which maps every byte to one character, so
            // reading never fails. Names in another encoding can still show the wrong characters.
            mEnc_O = Encoding.GetEncoding("ISO-8859-1");
			
            mResponseReader_O = new StreamReader(mResponseStream, mEnc_O);
			
            mReturn_O = mResponseReader_O.ReadToEnd();
			
            // Closing the reader also closes the underlying stream. The second Close is then a
            // repeat and has no further effect.
            mResponseReader_O.Close();
            mResponseStream.Close();
			
            return mReturn_O;
        }
		
        private string GetDirectory(string _Directory_O)
        {
            string mReturn_O = "";
			
            // An empty argument lists the current directory. A relative name gets a leading "/",
            // because CreateRequest strips the first character.
            if (_Directory_O == "")
            {
                mReturn_O = this.mCurrentDirectory_O;
            }
            else
            {
                if (!_Directory_O.StartsWith("/"))
                {
                    _Directory_O = "/" + _Directory_O;
                }
				
                mReturn_O = _Directory_O;
            }
			
            return mReturn_O;
        }
		
        /// <summary>
        /// Anhand eines _Directory_O Parameter kann der Inhalt eines 
        /// beliebigen Verzeichnis auf dem FTPServer aufgelistet werden.
        /// </summary>
        public ArrayList ListDirectory(string _Directory_O)
        {
            ArrayList mReturn_O = new ArrayList();
            string mResponse_O = "";
            FtpWebRequest mFtpRequest = this.CreateRequest(this.GetDirectory(_Directory_O));
            FtpWebResponse mFtpResponse = null;
			
            mFtpRequest.Method = "LIST";
			
            try
            {
                mFtpResponse = this.SendRequest(mFtpRequest);
                mResponse_O = this.GetStringResponse(mFtpResponse);
			
				
                // CRLF is folded to CR, and trailing CRs are cut so there is no empty last entry.
                // Example: "a\r\nb\r\n" gives ["a","b"]. An empty listing still yields one ""
                // entry. Each entry is a raw LIST line in the server's own format, not a bare
                // name.
                mResponse_O = mResponse_O.Replace("\r\n", "\r").TrimEnd('\r');
                mReturn_O.AddRange(mResponse_O.Split('\r'));
                mFtpResponse.Close();
            }
            catch (Exception)
            {
                // On any failure an empty list is returned, so an error cannot be told apart from
                // an empty directory.
                mReturn_O = new ArrayList();
            }
			
            return mReturn_O;
        }
		
        /// <summary>
        /// Delete a File.
        /// </summary>
        /// <returns>
        /// Boolean
        /// True => Deleted
        /// False => An error has prohibit file deletion.
        /// </returns>
        public bool DeleteFile(string _ServerFileName_O)
        {
            bool boReturn_B = true;
            string mPath_O = this.GetFullPath(_ServerFileName_O);
            FtpWebRequest mFtpRequest = this.CreateRequest(mPath_O);
            FtpWebResponse mFtpResponse = null;
			
            mFtpRequest.Method = "DELE";
			
            try
            {
                mFtpResponse = this.SendRequest(mFtpRequest);
                mFtpResponse.Close();
            }
            catch (Exception)
            {
                boReturn_B = false;
            }
			
            return boReturn_B;
        }
		
        /// <summary>
        /// Loeschen eines Verzeichnis auf dem FTPServer.
        /// </summary>
        public bool DeleteDirectory(string _Directory_O)
        {
            bool boReturn_B = true;
            // The directory is passed straight to CreateRequest with no GetDirectory step, so it
            // must start with "/", or its first character is lost.
            FtpWebRequest mFtpRequest = this.CreateRequest(_Directory_O);
            FtpWebResponse mFtpResponse = null;
			
            mFtpRequest.Method = "RMD";
			
            try
            {
                mFtpResponse = this.SendRequest(mFtpRequest);
                mFtpResponse.Close();
            }
            catch
            {
                boReturn_B = false;
            }
			
            return boReturn_B;
        }
        /// <summary>
        /// Erzeuge ein Ftp Verzeichnis.
        /// </summary>
        public bool CreateDirectory(string _Directory_O)
        {
            bool boReturn_B = true;
            // Like DeleteDirectory, the path must begin with "/". MKD only creates one level, so
            // missing parent directories make this return false.
            FtpWebRequest mFtpRequest = CreateRequest(_Directory_O);
            FtpWebResponse mFtpResponse = null;
			
            mFtpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
			
            try
            {
                mFtpResponse = SendRequest(mFtpRequest);
                mFtpResponse.Close();
            }
            catch (Exception)
            {
                boReturn_B = false;
            }
			
            return boReturn_B;
        }
		
        /// <summary>
        /// Fuer Kompatibilität gedacht.
        /// Es sollen die gleichen Funktionen sowohl im Local wie
        /// im FTP Server funktionieren.
        /// </summary>
        /// <param name="_ServerFileName_O">
        /// Dateiname
        /// </param>
        /// <returns>
        /// Den Dateinamen unveraendert, wenn er einen Pfad enthaelt, sonst
        /// den Dateinamen im aktuellen Verzeichnis.
        /// </returns>
        private string GetFullPath(string _ServerFileName_O)
        {
            string mReturn_O = "";
			
            if (_ServerFileName_O.Contains("/"))
            {
                mReturn_O = _ServerFileName_O;
            }
            else
            {
                mReturn_O = this.mCurrentDirectory_O + _ServerFileName_O;
            }
			
            return mReturn_O;
        }
		
		
        /// <summary>
        /// Ueberprueft ob die angegebene Datei existiert.
        /// </summary>
        /// <param name="_ServerFileName_O">
        /// Name der Datei auf dem FTP.
        /// </param>
        /// <returns>
        /// Boolean. True wenn die Datei existiert, False wenn sie nicht Existiert.
        /// </returns>
        public bool FtpFileExists(string _ServerFileName_O)
        {
            bool boReturn_B = true;
			
            try
            {
                // Existence means that SIZE succeeded. Servers that refuse SIZE on directories or
                // in ASCII mode report false even when the entry exists.
                this.GetFileSize(_ServerFileName_O);
            }
            catch (Exception)
            {
                boReturn_B = false;
            }
			
            return boReturn_B;
        }

        /// <summary>
        /// Ermittelt die Dateigroesse auf dem FTP Server.
        /// </summary>
        /// <param name="_ServerFileName_O">
        /// Der Dateiname der ermittelt werden soll.
        /// </param>
        /// <returns>
        /// Die Groesse der Datei in Bytes.
        /// </returns>
        public long GetFileSize(string _ServerFileName_O)
        {
            long mReturn_O = 0;
            string mFilePath_O = "";
			
            FtpWebRequest mFtpRequest = null;
            FtpWebResponse mFtpResponse = null;
			
            if (_ServerFileName_O.Contains("/"))
            {
                mFilePath_O = _ServerFileName_O;
            }
            else
            {
                mFilePath_O = mCurrentDirectory_O + _ServerFileName_O;
            }
			
            mFtpRequest = this.CreateRequest(mFilePath_O);
            mFtpRequest.Method = WebRequestMethods.Ftp.GetFileSize;
			
            // SendRequest throws on an error reply, so the null check only guards against a null
            // response. FtpFileExists relies on that exception.
            mFtpResponse = this.SendRequest(mFtpRequest);
			
            if (mFtpResponse != null)
            {
                // dieses ist etwas unlogische jedoch die einzige möglichkeit 
                // der Zuweisung.
                mReturn_O = mFtpResponse.ContentLength;
                mFtpResponse.Close();
            }
			
            return mReturn_O;
        }

        /// <summary>
        /// Umbenennung einer Datei auf dem FTP.
        /// </summary>
        /// <param name="_ServerFileName_O">
        /// Alter Name
        /// </param>
        /// <param name="_ServerFileNewName_O">
        /// Neuer Name
        /// </param>
        /// <returns>
        /// Boolean True, Datei wurde erfolgreich umbenannt, False sonst
        /// </returns>
        public bool Rename(string _ServerFileName_O, string _ServerFileNewName_O)
        {
            bool boReturn_B = true;
			
            string mSourceFilePath_O = null;
            string mTargetFilePath_O = null;
			
            FtpWebRequest mFtpRequest = null;
            FtpWebResponse mFtpResponse = null;
			
            // Der alte Name
            mSourceFilePath_O = GetFullPath(_ServerFileName_O);
            // Der neue Name
            mTargetFilePath_O = GetFullPath(_ServerFileNewName_O);
			
            // Both checks go through GetFileSize, so renaming a directory fails here. Both checks
            // always run, costing two round trips before the rename.
            if (!FtpFileExists(mSourceFilePath_O))
            {
                boReturn_B = false;
            }
            if (FtpFileExists(mTargetFilePath_O))
            {
                boReturn_B = false;
            }
			
            // A rename onto the same path is skipped. That case can only get here if the existence
            // checks pass, which they cannot both do for one path.
            if (boReturn_B && (mTargetFilePath_O != mSourceFilePath_O))
            {
                mFtpRequest = this.CreateRequest(mSourceFilePath_O);
                mFtpRequest.Method = WebRequestMethods.Ftp.Rename;
                // RenameTo gets the full target path, including the current directory, so a bare
                // new name stays in that directory.
                mFtpRequest.RenameTo = mTargetFilePath_O;
				
                try
                {
                    mFtpResponse = this.SendRequest(mFtpRequest);
                    mFtpResponse.Close();
                }
                catch (Exception)
                {
                    boReturn_B = false;
                }
            }
			
            return boReturn_B;
        }
    }
}
