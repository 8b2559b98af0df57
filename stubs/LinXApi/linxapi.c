/* Stand-in for LinXApi.Dll: init, IP helpers, command link (connect, send/get command, keep-alive, disconnect); framing in linxapi.h. */
#include "linxapi.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <time.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <sys/socket.h>

static uint32_t NowMs(void)
{
	struct timespec Ts_X;
	clock_gettime(CLOCK_MONOTONIC, &Ts_X);
	return (uint32_t)(Ts_X.tv_sec * 1000 + Ts_X.tv_nsec / 1000000);
}

static void ToSockAddr(const LINX_IPADDRESS *_pIp_X, struct sockaddr_in *_pAddr_X)
{
	memset(_pAddr_X, 0, sizeof(*_pAddr_X));
	_pAddr_X->sin_family = AF_INET;
	memcpy(&_pAddr_X->sin_addr.s_addr, _pIp_X->pIpAddress_U8, 4);   /* already MSB first */
	_pAddr_X->sin_port = htons(_pIp_X->IpPort_U16);
}

/* ---------------------------------------------------------------- helpers (linxapi.h) */

uint32_t LinxTcpConnect(uint32_t _TimeOut_U32, const LINX_IPADDRESS *_pLocal_X, const LINX_IPADDRESS *_pTarget_X, uint32_t _ChannelTimeout_U32, LINX_CONNECTION **_ppConn_X)
{
	uint32_t Start_U32 = NowMs(), Elapsed_U32;
	struct sockaddr_in Addr_X;
	struct pollfd Poll_X;
	int Fd_i, Err_i = -1, Flag_i = 1;
	socklen_t Len = sizeof(Err_i);
	LINX_CONNECTION *pConn_X;

	if ((_pTarget_X == NULL) || (_ppConn_X == NULL)) return BOFERR_INVALID_PARAM;
	*_ppConn_X = NULL;
	Fd_i = socket(AF_INET, SOCK_STREAM, 0);
	if (Fd_i < 0) return BOFERR_CONNECT;
	if ((_pLocal_X != NULL) && (memcmp(_pLocal_X->pIpAddress_U8, "\0\0\0\0", 4) != 0))
	{
		ToSockAddr(_pLocal_X, &Addr_X);
		if (bind(Fd_i, (struct sockaddr *)&Addr_X, sizeof(Addr_X)) != 0) goto Failed;
	}
	fcntl(Fd_i, F_SETFL, O_NONBLOCK);
	ToSockAddr(_pTarget_X, &Addr_X);
	if (connect(Fd_i, (struct sockaddr *)&Addr_X, sizeof(Addr_X)) == 0) Err_i = 0;
	else if (errno == EINPROGRESS)
	{
		Poll_X.fd = Fd_i; Poll_X.events = POLLOUT;
		if (poll(&Poll_X, 1, (int)_TimeOut_U32) == 1) getsockopt(Fd_i, SOL_SOCKET, SO_ERROR, &Err_i, &Len);
	}
	if (Err_i != 0) goto Failed;
	fcntl(Fd_i, F_SETFL, 0);
	setsockopt(Fd_i, IPPROTO_TCP, TCP_NODELAY, &Flag_i, sizeof(Flag_i));
	pConn_X = calloc(1, sizeof(LINX_CONNECTION));
	pConn_X->Socket_i = Fd_i;
	pConn_X->ChannelTimeout_U32 = _ChannelTimeout_U32;
	pthread_mutex_init(&pConn_X->WriteLock_X, NULL);
	*_ppConn_X = pConn_X;
	return BOFERR_NO_ERROR;

Failed:
	close(Fd_i);
	/* A refused attempt lasts its timeout too, as one towards an absent host does */
	Elapsed_U32 = NowMs() - Start_U32;
	if (Elapsed_U32 < _TimeOut_U32) usleep((_TimeOut_U32 - Elapsed_U32) * 1000);
	return BOFERR_CONNECT;
}

uint32_t LinxWriteAll(LINX_CONNECTION *_pConn_X, const void *_pData, uint32_t _Size_U32)
{
	const uint8_t *p_U8 = _pData;
	ssize_t Nb;

	while (_Size_U32)
	{
		Nb = send(_pConn_X->Socket_i, p_U8, _Size_U32, MSG_NOSIGNAL);
		if (Nb <= 0)
		{
			if ((Nb < 0) && (errno == EINTR)) continue;
			_pConn_X->Lost_i = 1;
			return BOFERR_CONNECT;
		}
		p_U8 += Nb;
		_Size_U32 -= (uint32_t)Nb;
	}
	return BOFERR_NO_ERROR;
}

uint32_t LinxWaitReadable(LINX_CONNECTION *_pConn_X, uint32_t _TimeOut_U32)
{
	struct pollfd Poll_X;
	int Rts_i;

	if (_pConn_X->Lost_i) return BOFERR_CONNECT;
	Poll_X.fd = _pConn_X->Socket_i; Poll_X.events = POLLIN;
	Rts_i = poll(&Poll_X, 1, (int)_TimeOut_U32);
	if (Rts_i == 0) return BOFERR_TIMEOUT;
	if ((Rts_i < 0) && (errno == EINTR)) return BOFERR_TIMEOUT;
	return (Rts_i < 0) ? BOFERR_READ : BOFERR_NO_ERROR;
}

uint32_t LinxReadAll(LINX_CONNECTION *_pConn_X, void *_pData, uint32_t _Size_U32)
{
	uint8_t *p_U8 = _pData;
	ssize_t Nb;
	uint32_t Sts_U32;

	while (_Size_U32)
	{
		Sts_U32 = LinxWaitReadable(_pConn_X, _pConn_X->ChannelTimeout_U32);
		if (Sts_U32 != BOFERR_NO_ERROR) return (Sts_U32 == BOFERR_TIMEOUT) ? BOFERR_READ : Sts_U32;
		Nb = recv(_pConn_X->Socket_i, p_U8, _Size_U32, 0);
		if (Nb <= 0)
		{
			if ((Nb < 0) && (errno == EINTR)) continue;
			_pConn_X->Lost_i = 1;
			return BOFERR_CONNECT;
		}
		p_U8 += Nb;
		_Size_U32 -= (uint32_t)Nb;
	}
	return BOFERR_NO_ERROR;
}

uint32_t LinxSendFrame(LINX_CONNECTION *_pConn_X, uint32_t _Cmd_U32, uint32_t _NbArg_U32, const uint32_t *_pArg_U32, uint32_t _Size_U32, const uint8_t *_pPayload_U8)
{
	uint32_t pHeader_U32[3], Sts_U32;

	if (_pConn_X == NULL) return BOFERR_INVALID_HANDLE_VALUE;
	if ((_NbArg_U32 > LINX_MAXARG) || (_Size_U32 > LINX_MAXPAYLOAD) || ((_NbArg_U32) && (_pArg_U32 == NULL)) || ((_Size_U32) && (_pPayload_U8 == NULL))) return BOFERR_INVALID_PARAM;
	if (_pConn_X->Lost_i) return BOFERR_CONNECT;
	pHeader_U32[0] = _Cmd_U32;
	pHeader_U32[1] = _NbArg_U32;
	pHeader_U32[2] = _Size_U32;
	pthread_mutex_lock(&_pConn_X->WriteLock_X);
	Sts_U32 = LinxWriteAll(_pConn_X, pHeader_U32, sizeof(pHeader_U32));
	if (Sts_U32 == BOFERR_NO_ERROR) Sts_U32 = LinxWriteAll(_pConn_X, _pArg_U32, _NbArg_U32 * 4);
	if (Sts_U32 == BOFERR_NO_ERROR) Sts_U32 = LinxWriteAll(_pConn_X, _pPayload_U8, _Size_U32);
	pthread_mutex_unlock(&_pConn_X->WriteLock_X);
	return Sts_U32;
}

uint32_t LinxRecvFrame(LINX_CONNECTION *_pConn_X, uint32_t _TimeOut_U32, uint32_t *_pCmd_U32, uint32_t *_pArg_U32, uint32_t *_pSize_U32, uint8_t *_pPayload_U8)
{
	uint32_t pHeader_U32[3], pArg_U32[LINX_MAXARG], Max_U32 = *_pSize_U32, Keep_U32, Sts_U32;
	uint8_t pDrop_U8[256];

	Sts_U32 = LinxWaitReadable(_pConn_X, _TimeOut_U32);
	if (Sts_U32 != BOFERR_NO_ERROR) return Sts_U32;
	/* Once a frame has started, it must complete: anything else loses the framing, hence the link */
	Sts_U32 = LinxReadAll(_pConn_X, pHeader_U32, sizeof(pHeader_U32));
	if ((Sts_U32 == BOFERR_NO_ERROR) && ((pHeader_U32[1] > LINX_MAXARG) || (pHeader_U32[2] > LINX_MAXPAYLOAD))) Sts_U32 = BOFERR_READ;
	if (Sts_U32 == BOFERR_NO_ERROR) Sts_U32 = LinxReadAll(_pConn_X, pArg_U32, pHeader_U32[1] * 4);
	Keep_U32 = (pHeader_U32[2] < Max_U32) ? pHeader_U32[2] : Max_U32;
	if (Sts_U32 == BOFERR_NO_ERROR) Sts_U32 = LinxReadAll(_pConn_X, _pPayload_U8, Keep_U32);
	for (Max_U32 = pHeader_U32[2] - Keep_U32; (Sts_U32 == BOFERR_NO_ERROR) && (Max_U32); Max_U32 -= Keep_U32)
	{
		Keep_U32 = (Max_U32 < sizeof(pDrop_U8)) ? Max_U32 : sizeof(pDrop_U8);
		Sts_U32 = LinxReadAll(_pConn_X, pDrop_U8, Keep_U32);
	}
	if (Sts_U32 != BOFERR_NO_ERROR)
	{
		_pConn_X->Lost_i = 1;
		return BOFERR_CONNECT;
	}
	*_pCmd_U32 = pHeader_U32[0];
	if (_pArg_U32 != NULL) memcpy(_pArg_U32, pArg_U32, pHeader_U32[1] * 4);
	*_pSize_U32 = (pHeader_U32[2] < *_pSize_U32) ? pHeader_U32[2] : *_pSize_U32;
	return BOFERR_NO_ERROR;
}

void LinxClose(LINX_CONNECTION *_pConn_X)
{
	if (_pConn_X != NULL)
	{
		close(_pConn_X->Socket_i);
		pthread_mutex_destroy(&_pConn_X->WriteLock_X);
		free(_pConn_X);
	}
}

/* ---------------------------------------------------------------- exports (006 signatures) */

LINX_EXPORT uint32_t LINX_Initialize(void *_pLinxInitializeParam_X)
{
	return BOFERR_NO_ERROR;
}

LINX_EXPORT uint32_t LINX_Shutdown(void)
{
	return BOFERR_NO_ERROR;
}

LINX_EXPORT uint32_t LINX_SetIpAddress(LINX_IPADDRESS *_pIpAddress_X, uint8_t _Ip1_U8, uint8_t _Ip2_U8, uint8_t _Ip3_U8, uint8_t _Ip4_U8, uint16_t _Port_U16)
{
	if (_pIpAddress_X == NULL) return BOFERR_INVALID_PARAM;
	_pIpAddress_X->pIpAddress_U8[0] = _Ip1_U8;
	_pIpAddress_X->pIpAddress_U8[1] = _Ip2_U8;
	_pIpAddress_X->pIpAddress_U8[2] = _Ip3_U8;
	_pIpAddress_X->pIpAddress_U8[3] = _Ip4_U8;
	_pIpAddress_X->IpPort_U16 = _Port_U16;
	return BOFERR_NO_ERROR;
}

LINX_EXPORT uint32_t LINX_IpAdressToString(const LINX_IPADDRESS *_pIpAddress_X, uint32_t *_pNbMaxChar_U32, char *_pString_c)
{
	int Len_i;

	if ((_pIpAddress_X == NULL) || (_pNbMaxChar_U32 == NULL) || (_pString_c == NULL) || (*_pNbMaxChar_U32 == 0)) return BOFERR_INVALID_PARAM;
	Len_i = snprintf(_pString_c, *_pNbMaxChar_U32, "%d.%d.%d.%d:%d", _pIpAddress_X->pIpAddress_U8[0], _pIpAddress_X->pIpAddress_U8[1],
		_pIpAddress_X->pIpAddress_U8[2], _pIpAddress_X->pIpAddress_U8[3], _pIpAddress_X->IpPort_U16);
	*_pNbMaxChar_U32 = strlen(_pString_c);
	return ((uint32_t)Len_i > *_pNbMaxChar_U32) ? 0xC0090103 /* BOFERR_BUFFER_TOO_SMALL */ : BOFERR_NO_ERROR;
}

LINX_EXPORT uint32_t LINX_IpConnect(uint32_t _TimeOut_U32, const LINX_IPADDRESS *_pLocalIp_X, const LINX_IPADDRESS *_pTargetIp_X, uint32_t _ChannelTimeout_U32, LINX_CONNECTION **_ppConnectionId)
{
	return LinxTcpConnect(_TimeOut_U32, _pLocalIp_X, _pTargetIp_X, _ChannelTimeout_U32, _ppConnectionId);
}

LINX_EXPORT uint32_t LINX_IpDisconnect(LINX_CONNECTION *_pConnectionId)
{
	LinxClose(_pConnectionId);
	return BOFERR_NO_ERROR;
}

LINX_EXPORT uint32_t LINX_DisconnectDspPort(LINX_CONNECTION *_pConnectionId)
{
	LinxClose(_pConnectionId);
	return BOFERR_NO_ERROR;
}

LINX_EXPORT uint32_t LINX_SendCommand(LINX_CONNECTION *_pConnectionId, uint32_t _Cmd_E, uint32_t _NbArg_U32, const uint32_t *_pArg_U32, uint32_t _PayloadSize_U32, const uint8_t *_pPayload_U8)
{
	return LinxSendFrame(_pConnectionId, _Cmd_E, _NbArg_U32, _pArg_U32, _PayloadSize_U32, _pPayload_U8);
}

LINX_EXPORT uint32_t LINX_GetCommand(LINX_CONNECTION *_pConnectionId, uint32_t _TimeOut_U32, uint32_t *_pCmd_E, uint32_t *_pArg_U32, uint32_t *_pPayloadSize_U32, uint8_t *_pPayload_U8)
{
	uint32_t Size_U32 = LINX_MAXPAYLOAD, Sts_U32;

	if (_pConnectionId == NULL) return BOFERR_INVALID_HANDLE_VALUE;
	if ((_pCmd_E == NULL) || (_pPayloadSize_U32 == NULL) || (_pPayload_U8 == NULL)) return BOFERR_INVALID_PARAM;
	Sts_U32 = LinxRecvFrame(_pConnectionId, _TimeOut_U32, _pCmd_E, _pArg_U32, &Size_U32, _pPayload_U8);
	*_pPayloadSize_U32 = (Sts_U32 == BOFERR_NO_ERROR) ? Size_U32 : 0;
	return Sts_U32;
}

LINX_EXPORT uint32_t LINX_KeepAlive(LINX_CONNECTION *_pConnectionId)
{
	uint8_t Peek_U8;

	if (_pConnectionId == NULL) return BOFERR_INVALID_HANDLE_VALUE;
	if ((!_pConnectionId->Lost_i) && (recv(_pConnectionId->Socket_i, &Peek_U8, 1, MSG_PEEK | MSG_DONTWAIT) == 0)) _pConnectionId->Lost_i = 1;
	return LinxSendFrame(_pConnectionId, LINX_CMD_KEEPALIVE, 0, NULL, 0, NULL);
}

LINX_EXPORT char *LINX_GetResCodeString(uint32_t _ResCode_U32)
{
	char pText_c[64];
	const char *pName_c = "ERROR";

	switch (_ResCode_U32)
	{
		case BOFERR_NO_ERROR:             pName_c = "NO_ERROR"; break;
		case BOFERR_INVALID_HANDLE_VALUE: pName_c = "INVALID_HANDLE_VALUE"; break;
		case BOFERR_INVALID_PARAM:        pName_c = "INVALID_PARAM"; break;
		case BOFERR_NOT_FOUND:            pName_c = "NOT_FOUND"; break;
		case BOFERR_TIMEOUT:              pName_c = "TIMEOUT"; break;
		case BOFERR_READ:                 pName_c = "READ"; break;
		case BOFERR_WRITE:                pName_c = "WRITE"; break;
		case BOFERR_CONNECT:              pName_c = "CONNECT"; break;
	}
	snprintf(pText_c, sizeof(pText_c), "BOFERR_%s (0x%08X)", pName_c, _ResCode_U32);
	return strdup(pText_c);   /* Mono frees a returned string */
}
