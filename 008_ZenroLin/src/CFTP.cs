/*
 * Static helpers that each send one FTP request through FtpWebRequest (download, upload, make
 * directory, list or delete) and turn the outcome into a boolean. Each method reports failure the
 * same way: the caught exception's message goes into the ref error string, success stores an empty
 * string, and the return value is whether that string is empty. Exception types not caught by a
 * method propagate to the caller after its finally block has closed the streams it opened.
 */
using System;
using System.IO;
using System.Net;
using System.Collections;
namespace ZenroLin
{
    /// <summary>

    /// This class is devised to perform some file related FTP operations

    /// </summary>

    public class CFTP
    {
        /// <summary>

        /// Download a file

        /// </summary>

        /// <param name="downloadUrl">URL of the file to be downloaded</param>

        /// <param name="_TargetDirectory_s">Local directory the file is downloaded to</param>

        public static bool Download(string downloadUrl, string _TargetDirectory_s, ref string _error_s)
        {
            Stream requestStream = null;
            FileStream fileStream = null;
            StreamReader reader = null;

            try
            {
                // The cast throws InvalidCastException for a URL that isn't ftp. The request keeps
                // FtpWebRequest's default method, which downloads a file.
                FtpWebRequest downloadRequest = (FtpWebRequest)WebRequest.Create(downloadUrl);
                // KeepAlive false closes the control connection once the request completes.
                downloadRequest.KeepAlive = false;
                requestStream = ((FtpWebResponse)downloadRequest.GetResponse()).GetResponseStream();
                // The local name is the last segment of the URL path, so a URL ending in a slash
                // gives an empty name.
                string v_LocalPath_s = Path.GetFileName(downloadRequest.RequestUri.AbsolutePath);
                // With no file name, the response is read as text and written to the console
                // instead of being saved.
                if (v_LocalPath_s.Length == 0)
                {
                    reader = new StreamReader(requestStream);
                    Console.WriteLine(reader.ReadToEnd());
                }
                else
                {
                    // File.Create overwrites any file with that name in the target directory.
                    fileStream = File.Create(Path.Combine(_TargetDirectory_s, v_LocalPath_s));

                    // Copies in 1024-byte chunks until Read returns 0, the end of the response
                    // stream.
                    byte[] buffer = new byte[1024];
                    while (true)
                    {
                        int bytesRead = requestStream.Read(buffer, 0, buffer.Length);

                        if (bytesRead == 0)
                            break;
                        else
                            fileStream.Write(buffer, 0, bytesRead);
                    }
                }
                _error_s = string.Empty;
            }
            catch (UriFormatException uriEx)
            {
                _error_s = uriEx.Message;
            }
            catch (WebException webEx)
            {
                _error_s = webEx.Message;
            }
            catch (IOException ioEx)
            {
                _error_s = ioEx.Message;
            }
            finally
            {
                // Closing the reader also closes the response stream it wraps, so the stream is
                // closed directly only when no reader was created.
                if (reader != null)
                {
                    reader.Close();
                }
                else
                    if (requestStream != null)
                    {
                        requestStream.Close();
                    }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return _error_s == string.Empty;
        }

        /// <summary>

        /// Upload a file

        /// </summary>

        /// <param name="fileName">name of the file to be upload</param>

        /// <param name="uploadUrl">FTP URL</param>

        public static bool Upload(string fileName, string uploadUrl, ref string _error_s)
        {
            Stream requestStream = null;
            FileStream fileStream = null;
            FtpWebResponse uploadResponse = null;

            try
            {
                FtpWebRequest uploadRequest = (FtpWebRequest)WebRequest.Create(uploadUrl);
                uploadRequest.Method = WebRequestMethods.Ftp.UploadFile;
                // A null Proxy sends the request directly instead of through the default proxy.
                uploadRequest.Proxy = null;
                // The local file is opened read-only with FileShare.Read, so other readers may
                // keep it open at the same time.
                fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                requestStream = uploadRequest.GetRequestStream();

                byte[] buffer = new byte[1024];
                while (true)
                {
                    int bytesRead = fileStream.Read(buffer, 0, buffer.Length);

                    if (bytesRead == 0)
                        break;
                    else
                        requestStream.Write(buffer, 0, bytesRead);
                }

                // Closing the request stream ends the data transfer. Only then does GetResponse
                // return the server's final status, and a refusal surfaces there as a
                // WebException.
                requestStream.Close();
                uploadResponse = (FtpWebResponse)uploadRequest.GetResponse();

                _error_s = string.Empty;
            }
            catch (UriFormatException uriEx)
            {
                _error_s = uriEx.Message;
            }
            catch (IOException ioEx)
            {
                _error_s = ioEx.Message;
            }
            catch (WebException webEx)
            {
                _error_s = webEx.Message;
            }
            finally
            {
                if (uploadResponse != null)
                {
                    uploadResponse.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (requestStream != null)
                {
                    requestStream.Close();
                }
            }

            return _error_s == string.Empty;
        }

        /// <summary>
        /// Sends a make-directory request for the URL. A server error reply comes back as a
        /// WebException, whose message becomes the error string.
        /// </summary>
        public static bool MakeDir(string _pUrl_c, ref string _pError_c)
        {
            FtpWebResponse uploadResponse = null;

            try
            {
                FtpWebRequest metDirRequest = (FtpWebRequest)WebRequest.Create(_pUrl_c);
                metDirRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
                metDirRequest.KeepAlive = false;
                metDirRequest.Proxy = null;
                uploadResponse = (FtpWebResponse)metDirRequest.GetResponse();
                _pError_c = string.Empty;
            }
            catch (UriFormatException uriEx)
            {
                _pError_c = uriEx.Message;
            }
            catch (IOException ioEx)
            {
                _pError_c = ioEx.Message;
            }
            catch (WebException webEx)
            {
                _pError_c = webEx.Message;
            }
            finally
            {
                if (uploadResponse != null)
                {
                    uploadResponse.Close();
                }
            }

            return _pError_c == string.Empty;
        }

        /// <summary>
        /// Fetches the server's detailed directory listing and adds each raw line unchanged, so any
        /// parsing depends on the server's listing format.
        /// </summary>
        public static bool List(string listUrl, ref ArrayList _DirectoryDetails_O, ref string _Error)
        {

            StreamReader responseStreamReader = null;


            try
            {
                FtpWebRequest listRequest = (FtpWebRequest)WebRequest.Create(listUrl);
                listRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                listRequest.KeepAlive = false;
                responseStreamReader = new StreamReader(((FtpWebResponse)listRequest.GetResponse()).GetResponseStream());


                // The caller's list is replaced only after the response arrives, so on failure it
                // keeps whatever it held before.
                _DirectoryDetails_O = new ArrayList();
                string v_DirectoryDetailElement_s;
                while ((v_DirectoryDetailElement_s = responseStreamReader.ReadLine()) != null)
                {
                    _DirectoryDetails_O.Add(v_DirectoryDetailElement_s);
                }

                _Error = string.Empty;
            }
            catch (UriFormatException uriEx)
            {
                _Error = uriEx.Message;
            }
            catch (WebException webEx)
            {
                _Error = webEx.Message;
            }
            finally
            {
                if (responseStreamReader != null)
                {
                    responseStreamReader.Close();
                }
            }
            return _Error == string.Empty;
        }

        public static bool Delete(string _pUrl_c, ref string _pError_c, bool _DeleteFile_B)
        {
            FtpWebResponse uploadResponse = null;

            try
            {
                FtpWebRequest metDirRequest = (FtpWebRequest)WebRequest.Create(_pUrl_c);
                // _DeleteFile_B picks DeleteFile when true and RemoveDirectory when false.
                metDirRequest.Method = _DeleteFile_B ? WebRequestMethods.Ftp.DeleteFile:WebRequestMethods.Ftp.RemoveDirectory;
                metDirRequest.KeepAlive = false;
                metDirRequest.Proxy = null;
                uploadResponse = (FtpWebResponse)metDirRequest.GetResponse();
                _pError_c = string.Empty;
            }
            catch (UriFormatException uriEx)
            {
                _pError_c = uriEx.Message;
            }
            catch (IOException ioEx)
            {
                _pError_c = ioEx.Message;
            }
            catch (WebException webEx)
            {
                _pError_c = webEx.Message;
            }
            finally
            {
                if (uploadResponse != null)
                {
                    uploadResponse.Close();
                }
            }

            return _pError_c == string.Empty;
        }

    }
}
