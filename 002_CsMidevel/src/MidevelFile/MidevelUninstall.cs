/*
 * Looks through a program's arguments for "/u=" options and passes each value to msiexec from the
 * system folder, reporting whether a launch succeeded.
 */
using System;
using CsMidevel.MidevelIpc;
using System.Diagnostics;

namespace CsMidevel.MidevelFile
{
    public class MidevelUninstall
    {
        public MidevelUninstall()
        {
        }

        ~MidevelUninstall()
        {
            Delete();
        }

        public void Delete()
        {

        }

        /// <summary>
        /// Returns true if at least one msiexec start succeeded. The "/u" match ignores case. An
        /// argument "/u" with no "=" makes SubStr[1] throw, which ends the loop with the result
        /// gathered so far.
        /// </summary>
        public static bool CheckUninstall(String[] _pArg_c)
        {
            // Check if the program can be stop by a msi Uninstall (url install)
            Boolean Ok_B = false;

            try
            {
                String pArg_c;

                // extract argument
                foreach (String ArgTemp_c in _pArg_c)
                {
                    // Split cuts at every '=', so a value containing '=' is used only up to that
                    // character.
                    String[] SubStr = ArgTemp_c.Split(new char[] { '=' });
                    if (SubStr[0].ToLower() == "/u")
                    {
                        pArg_c = SubStr[1];
                        // search user system dir (ex c:\Windows\system32)
                        String pWinDir_c = Environment.GetFolderPath(Environment.SpecialFolder.System);
                        MidevelProcess MidevelUninstall_O = new MidevelProcess();
                        // Quotes are stripped from the value before it is wrapped in a new pair;
                        // for example, /u="x.msi" gives the arguments /i "x.msi".
                        if (MidevelUninstall_O.Start(pWinDir_c + "\\msiexec.exe", " /i \"" + pArg_c.Replace("\"", "") + "\"", ProcessWindowStyle.Normal) == true)
                        {
                            Ok_B = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return Ok_B;
        }
    }
}
