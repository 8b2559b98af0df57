/*
 * Stores fixed-size elements in a ring held in unmanaged memory, either allocated by the
 * constructor from the capacity and element size or supplied by the caller. Push and PushBuffer
 * write at a push index; Pop, PopBuffer, Peek and Skip read at a pop index. Both indices wrap at
 * the capacity while a separate count tracks the fill level, and when overwriting is allowed a
 * full ring drops its oldest entries. In snapshot mode, reads use their own index and leave the
 * count unchanged, so stored elements can be read again; ReSync places that index relative to the
 * oldest element. When multithread awareness is requested, every operation that moves an index
 * runs inside one critical section that the constructor creates and Delete destroys.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using CsMidevel.MidevelWin32;


namespace CsMidevel.MidevelCircularBuffer
{
    /// <summary>
    /// Holds the ring state: a byte block of capacity times element size, a push index and a pop
    /// index that wrap at the capacity, and an element count kept between 0 and the capacity.
    /// Because the count is kept separately, the push and pop indices are equal both when the ring
    /// is empty and when it is full.
    /// </summary>
    public unsafe class MidevelCircularBuffer
    {
        /// <summary>
        /// Settings read once by the constructor, which writes ErrorCode_U32 back into the caller's
        /// copy because the struct is passed by ref.
        /// </summary>
        public struct BOFCIRCULARBUFFERPARAM
        {
            //
            // Buffer parameters
            //
            public Boolean				                    MultiThreadAware_B;				// Circular is multithread aware
            public Boolean				                    SnapshotMode_B;					// Circular is in snapshot mode
            public byte					                    ByteStreamDelimiter_U8;			// Character that can be use as delimiter for string like data storage [else put 0x00]
            public uint				                        NbMaxElement_U32;				// Max Size of the buffer
            public uint				                        ElementSize_U32;				// Element size in the buffer
            /// <summary>
            /// When set, it must point to at least NbMaxElement_U32 * ElementSize_U32 bytes that
            /// stay valid for the buffer's lifetime, and Delete does not free it.
            /// </summary>
            public void*                                    pData;							// Optionnal preallocated data buffer pointer
            public Boolean				                    Overwrite_B;					// When the buffer is already full TRUE=Overwrite the data. FALSE=Return an error code.
            public uint				                        ErrorCode_U32;					// Error code after call to the constructor
            /// <summary>
            /// The int argument is not read. This constructor gives the defaults below, including
            /// an element size of 1 byte and a capacity of 0, under which no Push without overwrite
            /// succeeds.
            /// </summary>
            public BOFCIRCULARBUFFERPARAM(int _NotUsed_i)
            {
                //
                MultiThreadAware_B				            = false;
                SnapshotMode_B					            = false;		
                ByteStreamDelimiter_U8			            = 0;			
                NbMaxElement_U32				            = 0;			
                ElementSize_U32					            = 1;			
                pData							            = null;								
                Overwrite_B						            = false;		
                ErrorCode_U32					            = 0;
                //
            }
            //
        }
        //
        // Define Success code
        public const uint BOFERR_NO_ERROR                       = 0x00000000;       // No error incurred during this call to MidevelCircularBuffer
        public const uint BOFERR_FULL                           = 0x00000001;       // Buffer is full
        public const uint BOFERR_EMPTY                          = 0x00000002;       // Buffer is empty
        public const uint BOFERR_NOT_ENOUGH_RESOURCE            = 0x00000003;       // Not enough resource to create the buffer object, N.B.: You MUST check ErrorCode_U32 of the parameters just after instanciating the MidevelCircularBuffer
        public const uint BOFERR_INVALID_PARAM                  = 0x00000004;       // An argument is not valid
        //
        // Local variables
        private Boolean						            mMultiThreadAware_B;
        private Boolean						            mSnapshotMode_B;
        private Boolean						            mOverwrite_B;
        /// <summary>
        /// True when the caller supplied the memory; Delete frees the block only when this is
        /// false.
        /// </summary>
        private Boolean						            mDataPreAllocated_B;
        /// <summary>
        /// Sticky flag set whenever a push is refused, trimmed or overwrites old data; only
        /// IsBufferOverflow and Reset clear it.
        /// </summary>
        private Boolean						            mOverflow_B;
        private byte*						            mpData_T = null;
        private uint						            mPushIndex_U32;
        private uint						            mPopIndex_U32;
        /// <summary>
        /// Read position used in place of mPopIndex_U32 in snapshot mode; moving it never changes
        /// the element count.
        /// </summary>
        private uint						            mPopSnapshotIndex_U32;
        private uint						            mBufferCapacity_U32;
        private uint						            mNbElementInBuffer_U32;
        private uint						            mElementSize_U32;
        /// <summary>
        /// Highest element count reached after any push since construction or the last Reset.
        /// </summary>
        private uint					    	            mLevelMax_U32;
        /// <summary>
        /// Initialized only when MultiThreadAware_B is set, and every Enter and Leave call below is
        /// guarded by the same flag.
        /// </summary>
        private MidevelWin32.MidevelWin32.CRITICAL_SECTION	        mCs_X;
        private byte								        mByteStreamDelimiter_U8;
        //
        //

        public MidevelCircularBuffer(ref BOFCIRCULARBUFFERPARAM _pCircularBufferParam_X)
        {

            mMultiThreadAware_B		                        = _pCircularBufferParam_X.MultiThreadAware_B;
	
	        mOverwrite_B			                        = _pCircularBufferParam_X.Overwrite_B;
	        mBufferCapacity_U32		                        = _pCircularBufferParam_X.NbMaxElement_U32;
	
	        mSnapshotMode_B			                        = _pCircularBufferParam_X.SnapshotMode_B;
	        mByteStreamDelimiter_U8	                        = _pCircularBufferParam_X.ByteStreamDelimiter_U8;
	        mElementSize_U32		                        = _pCircularBufferParam_X.ElementSize_U32;
	
	        mNbElementInBuffer_U32      = 0;
	        mpData_T                    = null;
	        mPushIndex_U32              = 0;
	        mPopIndex_U32               = 0;
	        mPopSnapshotIndex_U32       = 0;
	        mOverflow_B			        = false;
	        mLevelMax_U32               = 0;
	        //
            if (mMultiThreadAware_B)
                MidevelWin32.MidevelWin32.InitializeCriticalSection(ref mCs_X);
        // if the pointer field is not set then we allocate a buffer
            if (_pCircularBufferParam_X.pData != null)
            {
                mDataPreAllocated_B = true;
                mpData_T = (byte*)_pCircularBufferParam_X.pData;
            }
            else
            {
                mDataPreAllocated_B = false;
                // Allocates capacity times element size bytes: for example, 8 elements of 4 bytes
                // give a 32-byte block. The product is cast to int for AllocHGlobal.
                mpData_T = (byte*)Marshal.AllocHGlobal((int)(mBufferCapacity_U32 * mElementSize_U32));
            }
            //
            if (mpData_T != null)
                _pCircularBufferParam_X.ErrorCode_U32 = BOFERR_NO_ERROR;
            else
                _pCircularBufferParam_X.ErrorCode_U32 = BOFERR_NOT_ENOUGH_RESOURCE;

        }
        //
        // destructor
        ~MidevelCircularBuffer()
        {
            // The finalizer and an explicit Delete both run this path; Delete clears the data
            // pointer, so the memory is freed once.
            Delete();
        }
        //
        public void Delete()
        {
            // destroy critical section
            if (mMultiThreadAware_B)
                MidevelWin32.MidevelWin32.DeleteCriticalSection(ref mCs_X);
            //
            if (mDataPreAllocated_B == false)
            {   // free mem only if data was locally allocated 
            	Marshal.FreeHGlobal((IntPtr)mpData_T);
            	mpData_T = null;
            }
        }
	
    public static void DumpCircularBuffer(String _pTxt_c, uint _Nb_U32, byte* _pData_U8)
        {
        }
        //
        public Boolean IsEmpty()
        {
            // In snapshot mode reads leave the count alone, so the buffer stays non-empty after
            // any number of Pop calls.
            if(mNbElementInBuffer_U32>0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
        //
        //
        public uint GetNbElement()
        {
            return mNbElementInBuffer_U32;
        }
        //
        //
        public uint GetNbFreeElement()
        {
            // Cannot underflow, because every push clamps the count to the capacity.
            return (mBufferCapacity_U32 - mNbElementInBuffer_U32);
        }
        //
        //
        public Boolean IsBufferOverflow() 
        {
	        Boolean	OverflowStatus_B;
	

	        // Read-and-clear without entering the critical section: a second call returns false
	        // unless another overflow happened in between.
	        OverflowStatus_B = mOverflow_B;
	        //
	        // Reset overflow status
	        mOverflow_B = false;
	
	        return OverflowStatus_B;
	

 
        }
        //
        //
        public uint GetMaxLevel()
        {
	        uint	MaxLevelReached_U32;
	

	        // Returns the peak without taking the critical section; only Reset lowers it.
	        MaxLevelReached_U32 = mLevelMax_U32;
	
	        return MaxLevelReached_U32;
       
        }
        //
        //
        public void Reset()
        {
        
	        if (mMultiThreadAware_B)
	            MidevelWin32.MidevelWin32.EnterCriticalSection(ref mCs_X);
	
	        mOverflow_B			        = false;
	        // Only the indices, counters and peak are cleared; the stored bytes stay in memory and
	        // are overwritten by later pushes.
	        mLevelMax_U32		        = mPushIndex_U32 = mPopIndex_U32 = mPopSnapshotIndex_U32 = mNbElementInBuffer_U32 = 0;
	       
	        if (mMultiThreadAware_B)
	            MidevelWin32.MidevelWin32.LeaveCriticalSection(ref mCs_X);
        }
    	//
    	//
        public uint Push(byte *_pData)
        {
            // Copies exactly mElementSize_U32 bytes from _pData into the slot at the push index.
            // With overwrite disabled, a full buffer returns BOFERR_FULL and nothing is copied.
            // With overwrite enabled, a full buffer accepts the element anyway, and the count
            // check below undoes the extra increment.
            uint Error_U32;
            //
            if (mMultiThreadAware_B)
                MidevelWin32.MidevelWin32.EnterCriticalSection(ref mCs_X);
            // if the buffer is not full or if we authorize overwriting 
            if (mOverwrite_B || (mNbElementInBuffer_U32 < mBufferCapacity_U32))
            {
                //
                // Copy element into buffer
                MidevelWin32.MidevelWin32.CopyMemory((byte*)((byte*)mpData_T + (mPushIndex_U32 * mElementSize_U32)), _pData, mElementSize_U32);
                //
                // update circular buffer credit
                mNbElementInBuffer_U32++;
                //
                // update push index
                mPushIndex_U32++;
                //
                // roll over buffer
                if (mPushIndex_U32 >= mBufferCapacity_U32)
                    mPushIndex_U32 = 0;
                //
                // control element count
                if (mNbElementInBuffer_U32 > mBufferCapacity_U32)
                {
                    // Only reachable with overwrite enabled. For example, with capacity 4, full,
                    // and pop and push both at 1: the write replaces slot 1, push becomes 2 and
                    // the count goes to 5, so it is clamped back to 4 and popping resumes at slot
                    // 2.
                    mNbElementInBuffer_U32 = mBufferCapacity_U32;
                    mOverflow_B = true;
                    // the oldest element was overwritten: the next one to pop follows the newest
                    mPopIndex_U32 = mPushIndex_U32;
                }
                //
                // record peak event
                if (mNbElementInBuffer_U32 > mLevelMax_U32)
                    mLevelMax_U32 = mNbElementInBuffer_U32;
                //
                Error_U32 = BOFERR_NO_ERROR;
            }
            else
            {
                // Nothing is copied, and the refused attempt is still reported as an overflow by
                // IsBufferOverflow.
                Error_U32 = BOFERR_FULL;
                mOverflow_B = true;
            }
            //
            //
            if (Error_U32 == BOFERR_NO_ERROR)
                DumpCircularBuffer("Push(One): ", 1, _pData);
            //
            if (mMultiThreadAware_B)
                MidevelWin32.MidevelWin32.LeaveCriticalSection(ref mCs_X);
            //
            return Error_U32;
        }
        //
        //
        public uint Pop(byte* _pData)
        {
        // Copies one element into _pData, which must have room for mElementSize_U32 bytes; when
        // the count is zero it returns BOFERR_EMPTY and leaves _pData untouched.
        uint	Error_U32;
	
	
	if (mMultiThreadAware_B)
		MidevelWin32.MidevelWin32.EnterCriticalSection(ref mCs_X);
	
	
	
	if (mNbElementInBuffer_U32 != 0)
	{


		// copy element from circular buffer
		if(mSnapshotMode_B)
		{
			// Snapshot reads do not consume: the count stays the same, and the snapshot index
			// wraps to slot 0 once it reaches the element count, so with 3 elements it visits 0,
			// 1, 2, 0.
			MidevelWin32.MidevelWin32.CopyMemory(_pData, (byte*)((byte*)mpData_T + (mPopSnapshotIndex_U32*mElementSize_U32)), mElementSize_U32);
			mPopSnapshotIndex_U32++;
			if(mPopSnapshotIndex_U32 >= mNbElementInBuffer_U32)
				mPopSnapshotIndex_U32 = 0;
		}
		else
		{
			// Normal reads consume the oldest element: the count drops, and the pop index wraps at
			// the capacity, not at the count.
			MidevelWin32.MidevelWin32.CopyMemory(_pData, (byte*)((byte*)mpData_T + (mPopIndex_U32*mElementSize_U32)), mElementSize_U32);

			//update element count
			mNbElementInBuffer_U32--;
	                
			//update pop index
			mPopIndex_U32++;
			//roll over
			if(mPopIndex_U32 >= mBufferCapacity_U32)
				mPopIndex_U32 = 0;
		}
		Error_U32			= BOFERR_NO_ERROR;
	}
	else
		Error_U32			= BOFERR_EMPTY;
	
	//
	if (Error_U32 == BOFERR_NO_ERROR)
	{
        	DumpCircularBuffer("Pop(One): ", 1, _pData);
	}
	//
	if (mMultiThreadAware_B)
		MidevelWin32.MidevelWin32.LeaveCriticalSection(ref mCs_X);
	//
	return Error_U32;

        }
        //
        //
        public uint Peek(byte* _pData)
        {
        // Selects the slot the same way as Pop, but neither index nor the count moves, so repeated
        // calls return the same element until a Pop or Skip.
        uint	Error_U32;
	
	
	if (mMultiThreadAware_B)
		MidevelWin32.MidevelWin32.EnterCriticalSection(ref mCs_X);
	
	if (mNbElementInBuffer_U32 != 0)
	{
		// copy element from circular buffer
		if(mSnapshotMode_B)
		{
			MidevelWin32.MidevelWin32.CopyMemory(_pData, (byte*)((byte*)mpData_T + (mPopSnapshotIndex_U32*mElementSize_U32)), mElementSize_U32);
		}
		else
		{
			MidevelWin32.MidevelWin32.CopyMemory(_pData, (byte*)((byte*)mpData_T + (mPopIndex_U32*mElementSize_U32)), mElementSize_U32);
		}
		Error_U32			= BOFERR_NO_ERROR;
	}
	else
	{
		Error_U32			= BOFERR_EMPTY;
	}
	//
	//
	if (Error_U32 == BOFERR_NO_ERROR)
	{
		DumpCircularBuffer("Peek(One): ", 1, _pData);
	}

	//
	if (mMultiThreadAware_B)
		MidevelWin32.MidevelWin32.LeaveCriticalSection(ref mCs_X);
	//
	return Error_U32;

        }
	//
	//	
        public uint Skip()
        {
            // Discards one element as Pop would, without copying it out; in snapshot mode it only
            // steps the snapshot index, which wraps at the element count.
            uint	Error_U32;
	

	        if (mMultiThreadAware_B)
	            MidevelWin32.MidevelWin32.EnterCriticalSection(ref mCs_X);
	
	        if (mNbElementInBuffer_U32 != 0)
	        {
		        if(mSnapshotMode_B == true)
		        {
			        mPopSnapshotIndex_U32++;
			        if(mPopSnapshotIndex_U32 >= mNbElementInBuffer_U32)
				        mPopSnapshotIndex_U32 = 0;
		        }
		        else
		        {
			        mNbElementInBuffer_U32--;//update element count
			
	                mPopIndex_U32++;//update pop index
                    //
			        if(mPopIndex_U32 >= mBufferCapacity_U32)//roll over
				        mPopIndex_U32 = 0;
		        }
		        //
		        Error_U32			= BOFERR_NO_ERROR;
	        }
	        else
		        Error_U32			= BOFERR_EMPTY;
	
	        if (mMultiThreadAware_B)
	            MidevelWin32.MidevelWin32.LeaveCriticalSection(ref mCs_X);
            //
	        return Error_U32;

        }
        //
        //
        public uint PushBuffer(ref uint _pNbMax_U32, byte* _pData)
        {
            // _pNbMax_U32 carries the requested element count in and the number actually stored
            // out, and _pData must hold that many consecutive elements. This starting code is
            // replaced in both branches below.
            uint Error_U32 = MidevelCircularBuffer.BOFERR_INVALID_PARAM;
            //
            if (mMultiThreadAware_B)
                MidevelWin32.MidevelWin32.EnterCriticalSection(ref mCs_X);
            //
            //
            uint ElementIndex_U32, NbElement_U32;
            // Keeps the start of the source data, because _pData is advanced element by element in
            // the loop.
            byte* pData_U8 = _pData;
            //
            //
            NbElement_U32 = _pNbMax_U32;
            // A request larger than the capacity is cut to one full lap, so pushing 10 elements
            // into a capacity of 4 stores only the first 4.
            if (NbElement_U32 > mBufferCapacity_U32)
                NbElement_U32 = mBufferCapacity_U32;
            //
            if ((mOverwrite_B == false) && ((mNbElementInBuffer_U32 + NbElement_U32) > mBufferCapacity_U32))  //If we can't overwrite and we overflow
            {
                // Without overwrite, the request is trimmed to the free room and the trim counts
                // as an overflow. For example, capacity 8 holding 6 with 5 requested stores 2 and
                // still returns BOFERR_NO_ERROR with 2 reported back.
                NbElement_U32   = (mBufferCapacity_U32 - mNbElementInBuffer_U32);
                mOverflow_B     = true;
            }

            // A request, trimmed or not, is stored while the buffer is not full; once it is full,
            // any request is rejected as BOFERR_FULL with nothing written.
            if( (mOverwrite_B==true) || (mNbElementInBuffer_U32 < mBufferCapacity_U32))
            {
                // In overwrite mode the count may pass the capacity inside this loop; it is
                // clamped only once, after the loop.
                for (ElementIndex_U32 = 0; ElementIndex_U32 < NbElement_U32; ElementIndex_U32++)
                {
                    //
                    // Copy element into buffer
                    MidevelWin32.MidevelWin32.CopyMemory((byte*)((byte*)mpData_T + (mPushIndex_U32 * mElementSize_U32)), (byte*)_pData, mElementSize_U32);
                    //
                    // update circular buffer credit
                    mNbElementInBuffer_U32++;
                    //
                    // update push index
                    mPushIndex_U32++;
                    //
                    // roll over the buffer
                    if (mPushIndex_U32 >= mBufferCapacity_U32)
                        mPushIndex_U32 = 0;
                    //
                    // go to next element
                    _pData += mElementSize_U32;
                }
                //
                //
                // control overflow
                if (mNbElementInBuffer_U32 > mBufferCapacity_U32)
                {
                    // For example, capacity 4 holding 3 with 3 pushed in overwrite mode: the count
                    // reaches 6 and is clamped to 4, so the two oldest elements are lost.
                    mNbElementInBuffer_U32 = mBufferCapacity_U32;
                    mOverflow_B = true;
                    // the oldest elements were overwritten: the next one to pop follows the newest
                    mPopIndex_U32 = mPushIndex_U32;
                }
                //
                // record level peak
                if (mNbElementInBuffer_U32 > mLevelMax_U32)
                    mLevelMax_U32 = mNbElementInBuffer_U32;
                //
                Error_U32 = BOFERR_NO_ERROR;
            }
            else
            {
                // Nothing is stored, and the caller reads 0 back in _pNbMax_U32.
                Error_U32 = BOFERR_FULL;
                mOverflow_B = true;
                NbElement_U32 = 0;
            }
                //
                _pNbMax_U32 = NbElement_U32;
            //
            if (Error_U32 == BOFERR_NO_ERROR)
                DumpCircularBuffer("Push(Buffer): ", _pNbMax_U32, pData_U8);
            //
            if (mMultiThreadAware_B)
                MidevelWin32.MidevelWin32.LeaveCriticalSection(ref mCs_X);
            return Error_U32;

        }
        //
        //
        public uint PopBuffer(ref uint _pNbMax_U32, byte* _pData)
        {
            // _pNbMax_U32 gives the maximum number of elements to copy into _pData, with 0 meaning
            // every stored element, and on return holds the number copied. _pData must have room
            // for that many elements.
            uint	Error_U32 = MidevelCircularBuffer.BOFERR_INVALID_PARAM;
	
	
	if (mMultiThreadAware_B)
		MidevelWin32.MidevelWin32.EnterCriticalSection(ref mCs_X);
	
	uint	ElementIndex_U32, NbElement_U32;
	byte*	pData_U8 = _pData;
	
	if (mNbElementInBuffer_U32 != 0)
	{
		NbElement_U32	= _pNbMax_U32;
		if(NbElement_U32==0)//In fact it's the number of elemebnt in buffer
			NbElement_U32 = mNbElementInBuffer_U32;
		// For example, with 5 stored, a request of 0 or 7 copies 5 and a request of 3 copies 3.
		if(NbElement_U32 > mNbElementInBuffer_U32)
			NbElement_U32 = mNbElementInBuffer_U32;

        // Snapshot copies leave the count alone and wrap at the element count. With 3 stored and
        // the snapshot index at 2, a request for 3 reads slots 2, 0 and 1.
        if(mSnapshotMode_B==true)
        {
            for(ElementIndex_U32=0;ElementIndex_U32<NbElement_U32; ElementIndex_U32++)
            {
                    // copy element from buffer
                    MidevelWin32.MidevelWin32.CopyMemory((byte*)_pData, (byte*)((byte*)mpData_T + ((int)mPopSnapshotIndex_U32*(int)mElementSize_U32)), mElementSize_U32);
                    //
                    mPopSnapshotIndex_U32++;
                    if(mPopSnapshotIndex_U32 >= mNbElementInBuffer_U32)
                            mPopSnapshotIndex_U32 = 0;
                    //
                    _pData += mElementSize_U32;
            }
        }
        else
        {
            // Each copied element is consumed exactly as in Pop.
            for(ElementIndex_U32=0;ElementIndex_U32<NbElement_U32; ElementIndex_U32++)
            {
                    // copy element from circular buffer
                    MidevelWin32.MidevelWin32.CopyMemory((byte*)_pData, (byte*)((byte*)mpData_T + ((int)mPopIndex_U32*(int)mElementSize_U32)), mElementSize_U32);
	        	
		        //update element count
		        mNbElementInBuffer_U32--;
	            
		        //update pop index
		        mPopIndex_U32++;
                //
		        //roll over
		        if(mPopIndex_U32 >= mBufferCapacity_U32)
			        mPopIndex_U32 = 0;
		        //
		        _pData += mElementSize_U32;
	        }
        }
		Error_U32			= BOFERR_NO_ERROR;
	}
	else
	{
		Error_U32			= BOFERR_EMPTY;
		// An empty buffer reports 0 elements copied.
		NbElement_U32 = 0;
	}
            
            // The dump receives the requested count, because _pNbMax_U32 is only updated
            // afterwards.
            if (Error_U32 == BOFERR_NO_ERROR)
                DumpCircularBuffer("Pop(Buffer): ", _pNbMax_U32, pData_U8);
            //
            _pNbMax_U32 = NbElement_U32;
            if (mMultiThreadAware_B)
                MidevelWin32.MidevelWin32.LeaveCriticalSection(ref mCs_X);
            //
            return Error_U32;

        }
    //
        //
        public uint ReSync(uint _Index_U32) 
	
		{
				// Places the snapshot read position on the element at offset _Index_U32 from the
				// oldest stored one, clamping the offset to the newest. It returns the element
				// count taken on entry whatever the mode, and outside snapshot mode or when empty
				// nothing moves.
				uint	ElementCount_U32=0;
	

	if (mMultiThreadAware_B)
		MidevelWin32.MidevelWin32.EnterCriticalSection(ref mCs_X);
	
	ElementCount_U32	= mNbElementInBuffer_U32;

	if(mSnapshotMode_B==true && mNbElementInBuffer_U32>0)
	{
		if(_Index_U32>=mNbElementInBuffer_U32)
			_Index_U32 = mNbElementInBuffer_U32-1;

			// here we cast back to a signed value and then do the operation on 32 bit signed then return back to unsigned
			int MyIndex_i = ((int)mPushIndex_U32) - ((int)ElementCount_U32);
			// The oldest element sits count slots behind the push index, wrapped by adding the
			// capacity: for example, capacity 8, push index 2 and 5 elements give 2 - 5 = -3, then
			// 5.
			if (MyIndex_i < 0)
				MyIndex_i = ((int)mBufferCapacity_U32) + MyIndex_i;

		// Adds the offset and wraps once at the capacity: in the example above, offset 4 gives 9,
		// then slot 1, which holds the newest element.
		mPopSnapshotIndex_U32 = ((uint)MyIndex_i) + _Index_U32;
		if(mPopSnapshotIndex_U32>=mBufferCapacity_U32)
			mPopSnapshotIndex_U32 = mPopSnapshotIndex_U32 - mBufferCapacity_U32;
	}

	if (mMultiThreadAware_B)
		MidevelWin32.MidevelWin32.LeaveCriticalSection(ref mCs_X);

	return ElementCount_U32;

 
		}
	}
}
