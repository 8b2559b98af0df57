/*
 * Reads one keystroke and returns it as a ConsoleKeyInfo. Alt with an arrow key is detected by
 * polling the live key state, not by reading the console input queue. In that case the method
 * builds an Alt+arrow record, sends an Enter keystroke and drains the pending console input. Every
 * other key comes from a blocking ReadKey that does not echo.
 */
using System;
using System.Windows.Forms;
using LinXConsole;

namespace LinxConsole
{
    public class ConsoleKey
    {
        /// <summary>
        /// Get key information
        /// </summary>
        public static System.ConsoleKeyInfo Get()
        {
            System.ConsoleKeyInfo consoleKey;

            // Each branch queries Alt again and then tests one arrow. Up is tested first, so if
            // several arrows are held the earliest branch wins, and the method returns at once
            // without waiting for input.
            if (IsAlt() && NativeKeyboard.IsKeyDown(KeyCode.Up))
            {
                // The arguments are key char, key, then the shift, alt and control flags, so only
                // Alt is marked. LinxKeyFactory maps arrows from Key, not from KeyChar.
                consoleKey = new System.ConsoleKeyInfo('č', System.ConsoleKey.UpArrow, false, true, false);
                SendKeys.SendWait("{ENTER}");
                // Discard every pending console key after the injected Enter, so none of them is
                // returned by a later Get call.
                while (System.Console.KeyAvailable)
                {
                    System.Console.ReadKey(true);
                }
            }
            else if (IsAlt() && NativeKeyboard.IsKeyDown(KeyCode.Down))
            {
                consoleKey = new System.ConsoleKeyInfo('Ď', System.ConsoleKey.DownArrow, false, true, false);
                SendKeys.SendWait("{ENTER}");
                while (System.Console.KeyAvailable)
                {
                    System.Console.ReadKey(true);
                }
            }
            else if (IsAlt() && NativeKeyboard.IsKeyDown(KeyCode.Left))
            {
                consoleKey = new System.ConsoleKeyInfo('ď', System.ConsoleKey.LeftArrow, false, true, false);
                SendKeys.SendWait("{ENTER}");
                while (System.Console.KeyAvailable)
                {
                    System.Console.ReadKey(true);
                }
            }
            else if (IsAlt() && NativeKeyboard.IsKeyDown(KeyCode.Right))
            {
                consoleKey = new System.ConsoleKeyInfo('Đ', System.ConsoleKey.RightArrow, false, true, false);
                SendKeys.SendWait("{ENTER}");
                while (System.Console.KeyAvailable)
                {
                    System.Console.ReadKey(true);
                }
            }
            else
            {
                // Block until a key is pressed
                consoleKey = System.Console.ReadKey(true);
            }

            // Key is shown as the hex of its enum value. For example, A with 'a' gives "ConsoleKey
            // = 0x00000041, a"; a zero KeyChar adds nothing after the comma.
            Log("ConsoleKey = 0x" + consoleKey.Key.ToString("X") + ", " + (consoleKey.KeyChar == 0 ? "" : consoleKey.KeyChar.ToString()));

            return consoleKey;
        }

        private static bool IsAlt()
        {
            return NativeKeyboard.IsKeyDown(KeyCode.Alt);
        }

        private static void Log(string msg)
        {
        }
    }
}
