#region using declarations

using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
#endregion

namespace CustomMessageBox {
    /// <summary>
    /// Dialogboxresult represents the buttons pressed in the dialog box.
	///  Button1 is the left button
	///  Button2 is the middle button
	///  Button3 is the right button
    /// </summary>
    enum DialogBoxResult {
        /// <summary>
        /// Button1, Button2 and Button3 map to the left, middle and right buttons, in that order.
        /// </summary>
        Button1,
        Button2,
        Button3
    }
}
