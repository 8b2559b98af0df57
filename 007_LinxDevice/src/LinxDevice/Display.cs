using System.Collections.Generic;

namespace LinxDevice
{
    /// <summary>
    /// Keeps the last screen seen so each refresh can be compared against it; one instance per
    /// mirrored display.
    /// </summary>
    class Display 
    {
        const int DISPLAY_SIZE = 320;

        private int m_LINX_DEVICE_DISPLAY_NB_LINE = 0;
        private List<byte> m_Colours = null;
        private List<byte> m_Characters = null;


        public Display(int LINX_DEVICE_DISPLAY_NB_LINE)
        {
            m_LINX_DEVICE_DISPLAY_NB_LINE = LINX_DEVICE_DISPLAY_NB_LINE;
            Reset();
        }


        /******************************************************************************
         * Function:       bool UpdatedLine(byte[] colours, byte[] characters)
         * Description:    Check if the display has been updated
         * Input params:   colours The current line colours
         *                 characters The current line characters
         * Output params:  
         * Return Value:   true if the line has been updated
         *****************************************************************************/
        public bool UpdatedLine(byte[] colours, byte[] characters)
        {
            bool textUpdated = false;
            bool colourUpdated = false;

            try
            {
                //Check we have the correct array size before converting
                if (colours.Length != DISPLAY_SIZE)
                {
                    // A wrong-sized buffer reports no change and leaves the stored screen
                    // untouched.
                    return false;
                }
                else if (characters.Length != DISPLAY_SIZE)
                {
                    return false;
                }

                // Both loops run to the end without stopping early, so the stored copy always
                // matches the latest valid screen for the next comparison.
                for (int i = 0; i < DISPLAY_SIZE; i++)
                {
                    if (characters[i] != m_Characters[i])
                    {
                        textUpdated = true;
                        m_Characters[i] = characters[i];
                    }
                }

                for (int i = 0; i < DISPLAY_SIZE; i++)
                {
                    if (colours[i] != m_Colours[i])
                    {
                        colourUpdated = true;
                        m_Colours[i] = colours[i];
                    }
                }
            }
            catch
            {
                //fail silentily
                return false;
            }

            // Characters and colours are tracked apart, but either one changing means the view
            // must be redrawn.
            if (textUpdated == true)
                return true;
            return colourUpdated;
        }


        public void Reset()
        {
            //Initialise the return array.
            m_Characters = new List<byte>(DISPLAY_SIZE);
            m_Colours = new List<byte>(DISPLAY_SIZE);

            //Resize the lists for the display.
            while (m_Characters.Count < DISPLAY_SIZE)
            {
                // 0xFF is used as the starting value, so the first screen reports a change unless
                // every byte in it is also 0xFF.
                m_Characters.Add((byte)0xFF);
                m_Colours.Add(0xFF);
            }
        }
    }
}
