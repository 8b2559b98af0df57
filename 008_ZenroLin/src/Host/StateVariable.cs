namespace ZenroLin.Host
{
    /// <summary>
    /// Defines the AlertState Class for a OID
    /// </summary>
    public class StateVariable
    {
        string m_Value_s;
        AlertState m_State;
        /// <summary>
        /// Neither argument is checked, so a null value is stored and returned as it is.
        /// </summary>
        public StateVariable(string _Value_s, AlertState _State)
        {
            m_Value_s = _Value_s;
            m_State = _State;
        }

        /// <summary>
        /// Gets the stored value.
        /// </summary>
        /// <returns> the value of m_Value_s </returns>
        public string GetValue()
        {
            return m_Value_s;
        }

        /// <summary>
        /// Gets the alert state of the value.
        /// </summary>
        /// <returns> the value of m_State </returns>
        public AlertState GetState()
        {
            return m_State;
        }
    }
}
