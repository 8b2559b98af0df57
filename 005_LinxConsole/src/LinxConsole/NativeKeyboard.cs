/*
 * Tests whether a key is currently held by calling user32 GetKeyState with a KeyCode virtual-key
 * value. ConsoleKey.Get uses it to detect Alt with an arrow key.
 */
namespace LinXConsole
{
    /*
     * 
     * https://docs.microsoft.com/fr-fr/dotnet/api/system.windows.input.keyboard?view=netcore-3.0
     * Il y a des alternatives sans System.Windows.Input
     * 
     * https://docs.microsoft.com/fr-fr/dotnet/api/microsoft.visualbasic.interaction.getkeystate
     * https://stackoverflow.com/questions/13259254/get-keystate
     * https://docs.microsoft.com/en-us/dotnet/api/system.windows.forms.control.keydown?view=netframework-4.8
     * 
     * https://stackoverflow.com/questions/32652479/getasynckeystate-how-to-use-it
     * 
     */
    using System.Runtime.InteropServices;

    internal static class NativeKeyboard
    {
        const int KeyPressed = 0x8000; // 0b1000000000000000

        [DllImport("user32.dll")]
        static extern short GetKeyState(int key);

        public static bool IsKeyDown(KeyCode key)
        {
            // GetKeyState returns a short whose high-order bit is set while the key is down.
            // Widening to int sign-extends it, so the 0x8000 mask still detects that bit.
            return (GetKeyState((int)key) & KeyPressed) != 0;
        }


    }
}
