namespace LinxCsApi
{
    /// <summary>
    /// The device's name for the binding of LinXApi.Dll: part 006's LinXCsApi.LinXCsApi.
    /// </summary>
    public class LinxCsApi : LinXCsApi.LinXCsApi
    {
        public const uint LINX_SUCCESS = BOFERR_NO_ERROR;
    }
}
