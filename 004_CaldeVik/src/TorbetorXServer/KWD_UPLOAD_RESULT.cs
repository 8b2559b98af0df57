using ZenroLin.TorbetorXserver;

namespace CaldeVik.TorbetorXServer
{
    /// <summary>
    /// Result of the keyword upload worker: CKwdInstaller.Install returns an InstallErrorCode as
    /// an int, which the dialog unboxes as this enum, so the values must stay the same.
    /// </summary>
    enum KWD_UPLOAD_RESULT
    {
        KWD_UPLOAD_RESULT_SUCCEEDED  = (int)InstallErrorCode.Ok,
        KWD_UPLOAD_RESULT_USER_ABORT = (int)InstallErrorCode.UserAbort,
        KWD_UPLOAD_RESULT_FAILED     = (int)InstallErrorCode.InstallFailed
    }
}
