/*
 * Translates a console keystroke into the ushort code produced by LinxKey.GetCombinedKey.
 * CreateFromConsoleKey classifies the key: navigation and editing keys map to KeyboardConst codes,
 * F1 to F10 map to 0x100 upward, and F11 raises the quit flag. Characters map to their code, and
 * everything else is ignored with Key left at 0. The modifier flags are copied afterwards;
 * GetCombinedKey then ORs in the modifier bits, uppercases letters under Ctrl or Alt and applies
 * two remappings.
 */
using System;
using KeyboardConst = LinxConsole.KeyboardConst;

namespace LinXConsole
{
    /// <summary>
    /// Stateless mapper; each call builds a new LinxKey from one ConsoleKeyInfo.
    /// </summary>
    internal class LinxKeyFactory
    {
        /// <summary>
        /// The key starts ignored (Key 0, no flags). At most one Set call from the switch chooses
        /// the code, and the modifiers are applied after it.
        /// </summary>
        public static LinxKey CreateFromConsoleKey(ConsoleKeyInfo consoleKey)
        {
            var key = new LinxKey();
            // The switch matches on the ConsoleKey value, not on KeyChar. KeyChar is consulted
            // only through GetKeyChar or directly for the Oem keys.
            switch (consoleKey.Key)
            {
                case ConsoleKey.Clear:
                case ConsoleKey.Pause:
                case ConsoleKey.Select:
                case ConsoleKey.Print:
                case ConsoleKey.Execute:
                case ConsoleKey.PrintScreen:
                case ConsoleKey.Help:
                case ConsoleKey.LeftWindows:
                case ConsoleKey.RightWindows:
                case ConsoleKey.Applications:
                case ConsoleKey.Sleep:
                case ConsoleKey.Separator:
                case ConsoleKey.F12:
                case ConsoleKey.F13:
                case ConsoleKey.F14:
                case ConsoleKey.F15:
                case ConsoleKey.F16:
                case ConsoleKey.F17:
                case ConsoleKey.F18:
                case ConsoleKey.F19:
                case ConsoleKey.F20:
                case ConsoleKey.F21:
                case ConsoleKey.F22:
                case ConsoleKey.F23:
                case ConsoleKey.F24:
                case ConsoleKey.BrowserBack:
                case ConsoleKey.BrowserForward:
                case ConsoleKey.BrowserRefresh:
                case ConsoleKey.BrowserStop:
                case ConsoleKey.BrowserSearch:
                case ConsoleKey.BrowserFavorites:
                case ConsoleKey.BrowserHome:
                case ConsoleKey.VolumeMute:
                case ConsoleKey.VolumeDown:
                case ConsoleKey.VolumeUp:
                case ConsoleKey.MediaNext:
                case ConsoleKey.MediaPrevious:
                case ConsoleKey.MediaStop:
                case ConsoleKey.MediaPlay:
                case ConsoleKey.LaunchMail:
                case ConsoleKey.LaunchMediaSelect:
                case ConsoleKey.LaunchApp1:
                case ConsoleKey.LaunchApp2:
                case ConsoleKey.Oem7:
                case ConsoleKey.Oem8:
                case ConsoleKey.Process:
                case ConsoleKey.Packet:
                case ConsoleKey.Attention:
                case ConsoleKey.CrSel:
                case ConsoleKey.ExSel:
                case ConsoleKey.EraseEndOfFile:
                case ConsoleKey.Play:
                case ConsoleKey.Zoom:
                case ConsoleKey.NoName:
                case ConsoleKey.Pa1:
                case ConsoleKey.OemClear:
                    // SetIgnoreKey leaves Key at 0, so Setted is false. Modifier flags may still
                    // be set by the checks after the switch.
                    key.SetIgnoreKey();
                    break;
                case ConsoleKey.PageUp:
                    key.SetKey(KeyboardConst.K_PGUP);
                    break;
                case ConsoleKey.PageDown:
                    key.SetKey(KeyboardConst.K_PGDOWN);
                    break;
                case ConsoleKey.End:
                    key.SetKey(KeyboardConst.K_END);
                    break;
                case ConsoleKey.Home:
                    key.SetKey(KeyboardConst.K_HOME);
                    break;
                case ConsoleKey.LeftArrow:
                    key.SetKey(KeyboardConst.K_LEFT);
                    break;
                case ConsoleKey.UpArrow:
                    key.SetKey(KeyboardConst.K_UP);
                    break;
                case ConsoleKey.RightArrow:
                    key.SetKey(KeyboardConst.K_RIGHT);
                    break;
                case ConsoleKey.DownArrow:
                    key.SetKey(KeyboardConst.K_DOWN);
                    break;
                case ConsoleKey.Insert:
                    key.SetKey(KeyboardConst.K_INSERT);
                    break;
                case ConsoleKey.Delete:
                    key.SetKey(KeyboardConst.K_DEL);
                    break;
                case ConsoleKey.F1:
                case ConsoleKey.F2:
                case ConsoleKey.F3:
                case ConsoleKey.F4:
                case ConsoleKey.F5:
                case ConsoleKey.F6:
                case ConsoleKey.F7:
                case ConsoleKey.F8:
                case ConsoleKey.F9:
                case ConsoleKey.F10:
                    // This yields consecutive codes from 0x100. For example, F1 (112) gives 0x100,
                    // F5 gives 0x104 and F10 (121) gives 0x109. These stay below K_DEL at 0x10C.
                    key.SetKey((ushort)(0x100 + (int)consoleKey.Key - (int)ConsoleKey.F1));
                    break;
                case ConsoleKey.F11:
                    // Key stays 0 here, so Setted is false while Quit is true.
                    key.SetQuit();
                    break;
                case ConsoleKey.Backspace:
                case ConsoleKey.Tab:
                case ConsoleKey.Enter:
                case ConsoleKey.Escape:
                case ConsoleKey.Spacebar:
                    // These keys all have a KeyChar below 0x21, so GetKeyChar returns the
                    // ConsoleKey value. For example, Enter gives 13, Tab gives 9 and Spacebar
                    // gives 32.
                    key.SetKey(GetKeyChar(consoleKey));
                    break;
                case ConsoleKey.Oem1:
                case ConsoleKey.OemPlus:
                case ConsoleKey.OemComma:
                case ConsoleKey.OemMinus:
                case ConsoleKey.OemPeriod:
                case ConsoleKey.Oem2:
                case ConsoleKey.Oem3:
                case ConsoleKey.Oem4:
                case ConsoleKey.Oem5:
                case ConsoleKey.Oem6:
                case ConsoleKey.Oem102:
                    // KeyChar already reflects the layout and Shift, so Shift is not added again.
                    // A KeyChar of 0 leaves Key at 0 and the key ignored.
                    key.SetKeyNoShift(consoleKey.KeyChar);
                    break;
                case ConsoleKey.D0:
                case ConsoleKey.D1:
                case ConsoleKey.D2:
                case ConsoleKey.D3:
                case ConsoleKey.D4:
                case ConsoleKey.D5:
                case ConsoleKey.D6:
                case ConsoleKey.D7:
                case ConsoleKey.D8:
                case ConsoleKey.D9:
                case ConsoleKey.Multiply:
                case ConsoleKey.Add:
                case ConsoleKey.Subtract:
                case ConsoleKey.Decimal:
                case ConsoleKey.Divide:
                    // For example, D1 with '1' gives 0x31, and Shift+D1 on a layout that yields
                    // '!' gives 0x21 without the SHIFT bit. With a KeyChar below 0x21, the
                    // ConsoleKey value is used, e.g. D1 = 0x31.
                    key.SetKeyNoShift(GetKeyChar(consoleKey));
                    break;
                case ConsoleKey.NumPad0:
                case ConsoleKey.NumPad1:
                case ConsoleKey.NumPad2:
                case ConsoleKey.NumPad3:
                case ConsoleKey.NumPad4:
                case ConsoleKey.NumPad5:
                case ConsoleKey.NumPad6:
                case ConsoleKey.NumPad7:
                case ConsoleKey.NumPad8:
                case ConsoleKey.NumPad9:
                    // Numpad digits become ASCII digits whatever KeyChar holds. For example,
                    // NumPad0 (96) gives 0x30 and NumPad7 (103) gives 0x37. SetKey keeps
                    // AllowShift true, so Shift can still add its bit.
                    key.SetKey((ushort)((int)consoleKey.Key - (int)ConsoleKey.NumPad0 + 0x30));
                    break;
                case ConsoleKey.A:
                case ConsoleKey.B:
                case ConsoleKey.C:
                case ConsoleKey.D:
                case ConsoleKey.E:
                case ConsoleKey.F:
                case ConsoleKey.G:
                case ConsoleKey.H:
                case ConsoleKey.I:
                case ConsoleKey.J:
                case ConsoleKey.K:
                case ConsoleKey.L:
                case ConsoleKey.M:
                case ConsoleKey.N:
                case ConsoleKey.O:
                case ConsoleKey.P:
                case ConsoleKey.Q:
                case ConsoleKey.R:
                case ConsoleKey.S:
                case ConsoleKey.T:
                case ConsoleKey.U:
                case ConsoleKey.V:
                case ConsoleKey.W:
                case ConsoleKey.X:
                case ConsoleKey.Y:
                case ConsoleKey.Z:
                    // 'a' gives 0x61 and Shift+A gives 'A' (0x41) with no SHIFT bit. When KeyChar
                    // is a control code below 0x21, as Ctrl+letter can produce, the ConsoleKey
                    // value is used, e.g. C gives 0x43.
                    key.SetKeyNoShift(GetKeyChar(consoleKey));
                    break;
                default:
                    key.SetIgnoreKey();
                    break;
            }
            // The flags are set after the switch because SetIgnoreKey clears them; setting them
            // earlier would lose them for ignored keys.
            if ((consoleKey.Modifiers & ConsoleModifiers.Control) != 0)
            {
                key.SetControl();
            }
            if ((consoleKey.Modifiers & ConsoleModifiers.Alt) != 0)
            {
                key.SetAlt();
            }
            if ((consoleKey.Modifiers & ConsoleModifiers.Shift) != 0)
            {
                key.SetShift();
            }
            return key;
        }
        private static ushort GetKeyChar(ConsoleKeyInfo consoleKey)
        {
            // The threshold 0x21 sends space and control characters to the ConsoleKey value, which
            // equals the Windows virtual-key code. Any other KeyChar is used as its UTF-16 value.
            ushort c = 0;
            // NOTE: Sur un exemple Russe on obtient pour ["]0x0 alors que [^]0x19E et [§]0x1F2
            if (consoleKey.KeyChar < 0x21 /* PELRENOR_IF_SPACE */)
            {
                c = (ushort)consoleKey.Key; // On prend le code ASCII
            }
            else
            {
                c = (ushort)consoleKey.KeyChar;
            }
            return c;
        }
    }

    /// <summary>
    /// Holds one key code plus the Ctrl, Alt, Shift and quit flags, and builds the final code in
    /// GetCombinedKey. ToAlphaKey changes Key in place, so after a call under Ctrl or Alt, ToString
    /// shows the uppercased code.
    /// </summary>
    internal class LinxKey
    {
        /// <summary>
        /// Get if Quit key is pressed
        /// </summary>
        public bool Quit { get; private set; }

        /// <summary>
        /// False when the code came from a character that already reflects Shift; GetCombinedKey
        /// then adds no SHIFT bit.
        /// </summary>
        private bool AllowShift { get; set; }

        /// <summary>
        /// False for ignored keys and for F11, which sets only Quit.
        /// </summary>
        public bool Setted => Key != 0;

        private ushort Key { get; set; }

        private bool Control { get; set; }

        private bool Alt { get; set; }

        private bool Shift { get; set; }

        public LinxKey()
        {
            // A new key starts ignored: Key 0, no modifiers, AllowShift true.
            SetIgnoreKey();
        }

        public void SetKey(ushort key)
        {
            Key = key;
        }

        public void SetIgnoreKey()
        {
            // Resets every field, including Quit and AllowShift, so a key reset here carries no
            // state from earlier Set calls.
            Key = 0;
            Control = false;
            Alt = false;
            Shift = false;
            Quit = false;
            AllowShift = true;
        }

        /// <summary>
        /// Set the quit flag to true
        /// </summary>
        public void SetQuit()
        {
            // Quit does not touch Key, so Setted remains as it was.
            Quit = true;
        }

        public void SetControl()
        {
            Control = true;
        }

        public void SetAlt()
        {
            Alt = true;
        }

        public void SetShift()
        {
            Shift = true;
        }

        /// <summary>
        /// Get the concrete key to send
        /// </summary>
        /// <returns>combined key to send (key + modifiers)</returns>
        public ushort GetCombinedKey()
        {
            // Key alone is the result when no modifier applies. For example, Shift+PageUp
            // (AllowShift true) gives 0x0112 | 0x4000 = 0x4112.
            ushort key = Key;
            // PELRENOR_KEY_CODE_ALT | PELRENOR_KEY_CODE_LCTRL
            // (4096 | 8192)
            // (0x1000 | 0x2000)
            // (0b 0001 0000 0000 0000 | 0b 0010 0000 0000 0000)
            if (Control && Alt)
            {
                key = Key;
                // Lowercase letters become uppercase before the bits are added. For example,
                // Ctrl+Alt with 'a' gives 0x41 | 0x2000 | 0x1000 = 0x3041.
                if (IsAlpha())
                {
                    ToAlphaKey();
                }

                key = Key;
                key |= KeyboardConst.CTRL;
                key |= KeyboardConst.ALT;
            }
            else if (Control && Shift)
            {
                // The SHIFT bit is added here whatever AllowShift says. The later Shift check only
                // ORs the same bit again.
                key = Key;
                if (IsAlpha())
                {
                    ToAlphaKey();
                }

                key = Key;
                key |= KeyboardConst.CTRL;
                key |= KeyboardConst.SHIFT;
            }
            else if (Control)
            {
                // Ctrl alone: for example, Ctrl+C arrives as 0x43 (control KeyChar) and gives
                // 0x2043. Ctrl+Tab first becomes 0x2009 here.
                ToAlphaKey();
                key = Key;
                key |= KeyboardConst.CTRL;
            }
            else if (Alt)
            {
                // Alt alone, which also covers Alt with Shift. For example, Alt+c with 'c' (0x63)
                // is uppercased to 0x43 and gives 0x1043 before the remap below.
                ToAlphaKey();
                key = Key;
                key |= KeyboardConst.ALT;
            }

            // Shift for letters, digits and Oem characters is skipped, since their code already
            // carries the shifted character.
            if (Shift && AllowShift)
            {
                key |= KeyboardConst.SHIFT;
            }

            // Alt + C ==> Ctrl + C
            if (key == (KeyboardConst.ALT | 'C'))
            {
                // The remap runs after the Shift bit, so it matches only when key is exactly ALT |
                // 'C'. Alt+Shift+C still matches because letters never get SHIFT.
                key = KeyboardConst.CTRL | 'C'; // 0x1043 ==> 0x2043
            }

            // Ctrl + Tab ==> Alt + Tab
            if (key == (KeyboardConst.CTRL | KeyboardConst.K_TAB))
            {
                // An exact match only, so Ctrl+Shift+Tab (0x6009) is left unchanged.
                key = KeyboardConst.ALT | KeyboardConst.K_TAB; // 0x2009 ==> 0x1009
            }

            return key;
        }

        private void ToAlphaKey()
        {
            // Only ASCII 'a' to 'z' are changed: 'a' (0x61) - 0x20 = 'A' (0x41). Other codes are
            // kept as they are.
            if (IsLowerAlpha())
            {
                Key -= 0x20; // minuscule ==> majuscule
            }
        }

        private bool IsAlpha()
        {
            // Matches ASCII letters only, so accented or non-Latin characters are not uppercased
            // in the Ctrl+Alt or Ctrl+Shift branches.
            return (IsLowerAlpha() || IsUpperAlpha());
        }

        private bool IsLowerAlpha()
        {
            return (Key >= 0x61 && Key <= 0x7A);
        }

        private bool IsUpperAlpha()
        {
            return (Key >= 0x41 && Key <= 0x5A);
        }

        public override string ToString()
        {
            // Key prints as unpadded hex, e.g. "Key=0x41, Ctrl=True, Alt=False, Shift=False,
            // Quit=False". An unset key prints only "Key=Ignores", even when Quit is true.
            if (Setted)
            {
                var msg = "Key=0x" + Key.ToString("X");
                msg += ", Ctrl=" + Control;
                msg += ", Alt=" + Alt;
                msg += ", Shift=" + Shift;
                msg += ", Quit=" + Quit;
                return msg;
            }

            return "Key=Ignores";
        }

        public void SetKeyNoShift(ushort key)
        {
            // SetKey comes first because it does not touch AllowShift. The flag is then cleared
            // for this code.
            SetKey(key);
            AllowShift = false;
        }
    }
}
