/* Stand-in for LinXApi.Dll: remote-panel (DSP) port of LinXDevice (connect with a protocol, read, write) and LINX_DecodeRemoteProtocol; wire format in stubs/xt/xt_panel.py. */
#include "linxapi.h"
#include <string.h>

#define LINX_UDP_DSP_PORT    50100    /* used when the XT address carries port 0 */
#define LINX_CMD_DSPDATA     0x200    /* payload = bytes of the remote protocol */
#define BOFERR_BAD_DATA      0xC0090108
#define BOFERR_INVALID_ANSWER 0xC0090119

/* Remote protocol state: layout of LinxXCsApiLocal.LINX_REMOTE_PROTOCOL_STATE (Pack = 1, C# bool = 4 bytes) */
#define LINX_DEVICE_DISPLAY_SIZE    (40 * 8)
#define LINX_DEVICE_NB_LED          32
#define LINX_DEVICE_DISPLAY_NB_RECT 64
#define LINX_PROTOCOL_LED_RED        0xFFAA
#define LINX_PROTOCOL_LED_GREEN      0xFF55
#define LINX_PROTOCOL_LED_BLINKRED   0x00AA
#define LINX_PROTOCOL_LED_BLINKGREEN 0x0055
#define LINX_PROTOCOL_LED_CHANGED    0xEEFF

#pragma pack(push, 1)
typedef struct
{
	uint8_t Line_U8, Column_U8, Length_U8, On_U8, Type_U8;
} LINX_PROTOCOL_PCK_RECT;

typedef struct
{
	int32_t  BrakeChanged_B;
	uint32_t Brake_U32;
	int32_t  ScreenChanged_B;
	uint32_t pLedMode_E[LINX_DEVICE_NB_LED];
	uint32_t pLedState_E[LINX_DEVICE_NB_LED];
	uint32_t pLedChanged_E[LINX_DEVICE_NB_LED];
	uint8_t  pDisplayColor_U8[LINX_DEVICE_DISPLAY_SIZE];
	uint8_t  pDisplayLine_U8[LINX_DEVICE_DISPLAY_SIZE];
	int32_t  LeverChanged_B;
	uint32_t Lever_U32;
	int32_t  DialChanged_B;
	uint32_t Dial_U32;
	int32_t  KeyChanged_B;
	int32_t  Shift_B;
	uint32_t Key_U32;
	uint32_t NbRect_U32;
	LINX_PROTOCOL_PCK_RECT pRect_X[LINX_DEVICE_DISPLAY_NB_RECT];
	int32_t  NewMsg_B;
	uint8_t  pMsg_U8[18];
	uint8_t  DipSwitchAnswer_U8;
} LINX_REMOTE_PROTOCOL_STATE;
#pragma pack(pop)

_Static_assert(sizeof(LINX_REMOTE_PROTOCOL_STATE) == 1411, "LINX_REMOTE_PROTOCOL_STATE must match the managed layout");

/* Opens a DSP link to the XT and asks for remote-panel port _DspPort_U32 with protocol _Protocol_U32:
   frame OPENDSPPORT {port, protocol}, answered by OPENDSPPORT {status} (0xC0090109: another protocol). */
LINX_EXPORT uint32_t LINX_ConnectDspPort(LINX_CONNECTION *_pConnectionId, const LINX_IPADDRESS *_pXtIp_X, uint32_t _DspPort_U32, uint32_t _Protocol_U32, LINX_CONNECTION **_ppDspConnectionId)
{
	LINX_IPADDRESS DspIp_X;
	uint32_t pArg_U32[LINX_MAXARG] = { _DspPort_U32, _Protocol_U32 }, Cmd_U32, Size_U32 = 0, Sts_U32;
	uint8_t Payload_U8;

	if (_pConnectionId == NULL) return BOFERR_INVALID_HANDLE_VALUE;
	if ((_pXtIp_X == NULL) || (_ppDspConnectionId == NULL)) return BOFERR_INVALID_PARAM;
	if (_pConnectionId->Lost_i) return BOFERR_CONNECT;
	DspIp_X = *_pXtIp_X;
	if (DspIp_X.IpPort_U16 == 0) DspIp_X.IpPort_U16 = LINX_UDP_DSP_PORT;
	Sts_U32 = LinxTcpConnect(_pConnectionId->ChannelTimeout_U32, NULL, &DspIp_X, _pConnectionId->ChannelTimeout_U32, _ppDspConnectionId);
	if (Sts_U32 == BOFERR_NO_ERROR) Sts_U32 = LinxSendFrame(*_ppDspConnectionId, LINX_CMD_OPENDSPPORT, 2, pArg_U32, 0, NULL);
	pArg_U32[0] = BOFERR_INVALID_ANSWER;
	if (Sts_U32 == BOFERR_NO_ERROR) Sts_U32 = LinxRecvFrame(*_ppDspConnectionId, _pConnectionId->ChannelTimeout_U32, &Cmd_U32, pArg_U32, &Size_U32, &Payload_U8);
	if (Sts_U32 == BOFERR_NO_ERROR) Sts_U32 = (Cmd_U32 == LINX_CMD_OPENDSPPORT) ? pArg_U32[0] : BOFERR_INVALID_ANSWER;
	if ((Sts_U32 != BOFERR_NO_ERROR) && (*_ppDspConnectionId != NULL))
	{
		LinxClose(*_ppDspConnectionId);
		*_ppDspConnectionId = NULL;
	}
	return Sts_U32;
}

/* Returns the bytes of the next DSPDATA frame, waiting at most _TimeOut_U32 ms for it; none (*_pNbToRead_U32 = 0) on timeout. */
LINX_EXPORT uint32_t LINX_ReadDspPort(LINX_CONNECTION *_pConnectionId, uint32_t _TimeOut_U32, uint32_t *_pNbToRead_U32, uint8_t *_pBuffer_U8)
{
	uint32_t Cmd_U32, Sts_U32;

	if (_pConnectionId == NULL) return BOFERR_INVALID_HANDLE_VALUE;
	if ((_pNbToRead_U32 == NULL) || (_pBuffer_U8 == NULL)) return BOFERR_INVALID_PARAM;
	Sts_U32 = LinxRecvFrame(_pConnectionId, _TimeOut_U32, &Cmd_U32, NULL, _pNbToRead_U32, _pBuffer_U8);
	if (Sts_U32 != BOFERR_NO_ERROR) *_pNbToRead_U32 = 0;
	return (Sts_U32 == BOFERR_TIMEOUT) ? BOFERR_NO_ERROR : Sts_U32;
}

LINX_EXPORT uint32_t LINX_WriteDspPort(LINX_CONNECTION *_pConnectionId, uint32_t _NbToWrite_U32, const uint8_t *_pBuffer_U8)
{
	return LinxSendFrame(_pConnectionId, LINX_CMD_DSPDATA, 0, NULL, _NbToWrite_U32, _pBuffer_U8);
}

/* Applies what the XT sent to the state and returns the key, lever and dial changes to send back.
   In:  'L' line, 40 chars, 40 colours | 'E' led, u16 mode (low byte first) | 'R' n, n rects of 5 bytes | 'P' poll
   Out: 'K' key | 'V' lever | 'D' dial step (signed byte) */
LINX_EXPORT uint32_t LINX_DecodeRemoteProtocol(LINX_CONNECTION *_pConnectionId, uint32_t _Nb_U32, const uint8_t *_pData_U8, LINX_REMOTE_PROTOCOL_STATE *_pState_X, uint32_t *_pSomethingHasChanged_B, uint32_t *_pNbOut_U32, uint8_t *_pDataOut_U8)
{
	uint32_t i = 0, Led_U32, Mode_U32, Sts_U32 = BOFERR_NO_ERROR, Nb_U32 = 0;
	const uint8_t *p_U8;

	if ((_pState_X == NULL) || (_pSomethingHasChanged_B == NULL) || (_pNbOut_U32 == NULL) || (_pDataOut_U8 == NULL) || ((_Nb_U32) && (_pData_U8 == NULL))) return BOFERR_INVALID_PARAM;
	*_pSomethingHasChanged_B = 0;
	while ((i < _Nb_U32) && (Sts_U32 == BOFERR_NO_ERROR))
	{
		p_U8 = &_pData_U8[i];
		if (p_U8[0] == 'P')
		{
			i += 1;
		}
		else if ((p_U8[0] == 'L') && (i + 82 <= _Nb_U32) && (p_U8[1] < 8))
		{
			memcpy(&_pState_X->pDisplayLine_U8[p_U8[1] * 40], &p_U8[2], 40);
			memcpy(&_pState_X->pDisplayColor_U8[p_U8[1] * 40], &p_U8[42], 40);
			_pState_X->ScreenChanged_B = 1;
			i += 82;
		}
		else if ((p_U8[0] == 'E') && (i + 4 <= _Nb_U32) && (p_U8[1] < LINX_DEVICE_NB_LED))
		{
			Led_U32 = p_U8[1];
			Mode_U32 = p_U8[2] | (p_U8[3] << 8);
			/* A blinking light starts lit; the device's blink thread toggles its state */
			_pState_X->pLedMode_E[Led_U32] = Mode_U32;
			_pState_X->pLedState_E[Led_U32] = (Mode_U32 == LINX_PROTOCOL_LED_BLINKRED) ? LINX_PROTOCOL_LED_RED : (Mode_U32 == LINX_PROTOCOL_LED_BLINKGREEN) ? LINX_PROTOCOL_LED_GREEN : Mode_U32;
			_pState_X->pLedChanged_E[Led_U32] = LINX_PROTOCOL_LED_CHANGED;
			i += 4;
		}
		else if ((p_U8[0] == 'R') && (i + 2 <= _Nb_U32) && (p_U8[1] <= LINX_DEVICE_DISPLAY_NB_RECT) && (i + 2 + 5 * p_U8[1] <= _Nb_U32))
		{
			_pState_X->NbRect_U32 = p_U8[1];
			memcpy(_pState_X->pRect_X, &p_U8[2], 5 * p_U8[1]);
			_pState_X->ScreenChanged_B = 1;
			i += 2 + 5 * p_U8[1];
		}
		else
		{
			Sts_U32 = BOFERR_BAD_DATA;
		}
		if (p_U8[0] != 'P') *_pSomethingHasChanged_B = 1;
	}

	if (_pState_X->KeyChanged_B)
	{
		_pDataOut_U8[Nb_U32++] = 'K';
		_pDataOut_U8[Nb_U32++] = (uint8_t)_pState_X->Key_U32;
		_pState_X->KeyChanged_B = 0;
	}
	if (_pState_X->LeverChanged_B)
	{
		_pDataOut_U8[Nb_U32++] = 'V';
		_pDataOut_U8[Nb_U32++] = (uint8_t)_pState_X->Lever_U32;
		_pState_X->LeverChanged_B = 0;
	}
	if (_pState_X->DialChanged_B)
	{
		_pDataOut_U8[Nb_U32++] = 'D';
		_pDataOut_U8[Nb_U32++] = (uint8_t)_pState_X->Dial_U32;
		_pState_X->DialChanged_B = 0;
	}
	*_pNbOut_U32 = Nb_U32;
	return Sts_U32;
}
