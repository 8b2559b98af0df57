/*
 * Holds a single status string in a value type.
 */
#region using declarations
using System.Windows.Forms;
using CNetworkTools;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
#endregion

namespace CaldeVik.Host
{
    struct PC_EXTRACT_LOG_STATUS
    {
        public string Status_s;
    }
    
}
