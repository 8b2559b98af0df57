/*
 * Wraps one event handle made through the MidevelWin32 CreateEvent call, with set, reset and wait
 * calls that touch the handle only while it is non-zero. Delete closes the handle and zeroes the
 * field, so a second Delete, including the one from the finalizer, does nothing, and afterwards
 * the set and reset calls return false and the wait returns 0.
 */
using System;
using CsMidevel.MidevelWin32;


namespace CsMidevel.MidevelIpc {
    public class MidevelEvent {

        /// <summary>
        /// Public so callers can gather handles from several instances into the array that
        /// WaitForMultipleEvent takes.
        /// </summary>
        public IntPtr mEvent_h = IntPtr.Zero;


        public MidevelEvent( bool _ManualReset_B, bool _InitialState_B, string _pName_c ) {
            mEvent_h = MidevelWin32.MidevelWin32.CreateEvent( IntPtr.Zero, _ManualReset_B, _InitialState_B, _pName_c );
        }


        ~MidevelEvent() {
            Delete();
        }


        public void Delete() {
            if ( mEvent_h != IntPtr.Zero ) {
                MidevelWin32.MidevelWin32.CloseHandle( mEvent_h );
                mEvent_h = IntPtr.Zero;
            }
        }


        public bool SetEvent() {
            bool WelteDexSuccess_B = false;

            if ( mEvent_h != IntPtr.Zero ) {
                WelteDexSuccess_B = MidevelWin32.MidevelWin32.SetEvent( mEvent_h );
            }

            return ( WelteDexSuccess_B );
        }


        public bool ResetEvent() {
            bool WelteDexSuccess_B = false;

            if ( mEvent_h != IntPtr.Zero ) {
                WelteDexSuccess_B = MidevelWin32.MidevelWin32.ResetEvent( mEvent_h );
            }

            return ( WelteDexSuccess_B );
        }


        public int WaitForSingleEvent( uint _TimeToWait_U32 ) {
            // Stays 0, with no wait at all, when the handle is zero.
            int WelteDexStatus_i = 0;

            if ( mEvent_h != IntPtr.Zero ) {
                WelteDexStatus_i = MidevelWin32.MidevelWin32.WaitForSingleObject( mEvent_h, _TimeToWait_U32 );
            }

            return ( WelteDexStatus_i );
        }


        /// <summary>
        /// Static because it takes raw handles, not instances, and passes the count and array
        /// straight to WaitForMultipleObjects.
        /// </summary>
        public static int WaitForMultipleEvent( int _NbEvent_i, IntPtr[] _pEvent, bool _WaitForAll_B, uint _TimeToWait_U32 ) {
            int WelteDexStatus_i = 0;

            WelteDexStatus_i = MidevelWin32.MidevelWin32.WaitForMultipleObjects( _NbEvent_i, _pEvent, _WaitForAll_B, _TimeToWait_U32 );

            return ( WelteDexStatus_i );
        }
    }
}
