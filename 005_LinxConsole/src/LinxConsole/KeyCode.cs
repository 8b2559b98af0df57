/*
 * Windows virtual-key codes that NativeKeyboard.IsKeyDown passes to GetKeyState.
 */
namespace LinXConsole
{
    enum KeyCode
    {
        Left = 0x25,
        Up = 0x26,
        Right = 0x27,
        Down = 0x28,
        Alt = 0x12,
        LCtrl = 0xA2,
        RCtrl = 0xA3,
        C = 0x43,
        D = 0x44,
        P = 0x50,
        V = 0x56,
        X = 0x58
    }
}
