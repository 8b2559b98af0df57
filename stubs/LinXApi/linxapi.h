/* Stand-in for LinXApi.Dll (the maker's native LinX library): the exports the console and the device reach, over TCP to the XT stand-in (stubs/xt). */
/*
 * Build: every .c file of stubs/LinXApi/ is compiled into ONE shared object named LinXApi.Dll by the
 * 006 project (006_LinXCsApi/LinXCsApi.csproj, target BuildLinXApi); it is copied next to every
 * assembly that references 006 (bin/Debug/, bin/Tests/). Signatures follow 006 (LinXCsApi.cs).
 *
 * Wire framing (one frame, all integers little-endian u32):
 *     { Cmd_U32, NbArg_U32, Size_U32 }  NbArg_U32 x u32 args  Size_U32 payload bytes
 * NbArg_U32 <= LINX_MAXARG, Size_U32 <= LINX_MAXPAYLOAD. Cmd_U32 is a LINX_CMDID of 006
 * (LINX_CMD_CONSOLEDATA = 1 ...) or LINX_CMD_KEEPALIVE (sent by LINX_KeepAlive, ignored by the XT).
 * Console: the client sends CONSOLEDATA whose payload is the typed keys (u16 each, low byte first);
 * the XT answers CONSOLEDATA with the 80x25 screen, 2000 x {CP437 char, Win32 attribute}.
 *
 * Exports follow 006's argument lists; a binding that declares other argument lists for a name
 * must bind another entry point (EntryPoint=...), defined in its own .c file.
 * Other .c files (linxdsp.c: add it here, the build picks it up) may use the handle struct and the helpers below. Handles of any kind
 * are LINX_CONNECTION* and are closed by LINX_IpDisconnect / LINX_DisconnectDspPort (linxapi.c),
 * which accept NULL. Strings returned to managed code (LINX_GetResCodeString) must be malloc'd:
 * Mono frees them.
 */
#ifndef LINXAPI_H
#define LINXAPI_H

#include <stdint.h>
#include <pthread.h>

#define LINX_EXPORT __attribute__((visibility("default")))

#define LINX_MAXARG      10
#define LINX_MAXPAYLOAD  8192
#define LINX_CMD_CONSOLEDATA 0x01
#define LINX_CMD_OPENDSPPORT 0x02
#define LINX_CMD_KEEPALIVE   0x100

/* Status codes (006 BOFERR_*) */
#define BOFERR_NO_ERROR          0
#define BOFERR_INVALID_HANDLE_VALUE 0xC0090001
#define BOFERR_INVALID_PARAM     0xC0090101
#define BOFERR_NOT_FOUND         0xC0090109
#define BOFERR_TIMEOUT           0xC0090201
#define BOFERR_READ              0xC0090217
#define BOFERR_WRITE             0xC0090218
#define BOFERR_CONNECT           0xC0090223

/* 006 LINX_IPADDRESS: 4 bytes MSB first + port, packed (6 bytes) */
#pragma pack(push, 1)
typedef struct
{
	uint8_t  pIpAddress_U8[4];
	uint16_t IpPort_U16;
} LINX_IPADDRESS;
#pragma pack(pop)

/* One TCP link (command link or DSP channel) */
typedef struct
{
	int             Socket_i;
	uint32_t        ChannelTimeout_U32;   /* ms: a started frame must complete within it */
	int             Lost_i;               /* set once the peer closed or an I/O failed */
	pthread_mutex_t WriteLock_X;          /* one frame written at a time */
} LINX_CONNECTION;

/* TCP connect to _pTarget_X within _TimeOut_U32 ms, bound to _pLocal_X when its IP is not 0.0.0.0.
   Returns a new handle in *_ppConn_X, or BOFERR_CONNECT. */
uint32_t LinxTcpConnect(uint32_t _TimeOut_U32, const LINX_IPADDRESS *_pLocal_X, const LINX_IPADDRESS *_pTarget_X, uint32_t _ChannelTimeout_U32, LINX_CONNECTION **_ppConn_X);
/* Write/read exactly _Size_U32 bytes (read waits at most ChannelTimeout). 0, BOFERR_WRITE/READ/CONNECT (peer closed). */
uint32_t LinxWriteAll(LINX_CONNECTION *_pConn_X, const void *_pData, uint32_t _Size_U32);
uint32_t LinxReadAll(LINX_CONNECTION *_pConn_X, void *_pData, uint32_t _Size_U32);
/* Wait up to _TimeOut_U32 ms for readable data: 0 readable, BOFERR_TIMEOUT, BOFERR_CONNECT */
uint32_t LinxWaitReadable(LINX_CONNECTION *_pConn_X, uint32_t _TimeOut_U32);
/* Send / receive one frame (see framing above). Receive: BOFERR_TIMEOUT if no frame starts within
   _TimeOut_U32 ms, BOFERR_CONNECT on link loss. _pArg_U32 holds LINX_MAXARG, _pPayload_U8 *_pSize_U32 on entry
   (payload beyond it is read and dropped). */
uint32_t LinxSendFrame(LINX_CONNECTION *_pConn_X, uint32_t _Cmd_U32, uint32_t _NbArg_U32, const uint32_t *_pArg_U32, uint32_t _Size_U32, const uint8_t *_pPayload_U8);
uint32_t LinxRecvFrame(LINX_CONNECTION *_pConn_X, uint32_t _TimeOut_U32, uint32_t *_pCmd_U32, uint32_t *_pArg_U32, uint32_t *_pSize_U32, uint8_t *_pPayload_U8);
/* Close and free a handle (NULL accepted) */
void LinxClose(LINX_CONNECTION *_pConn_X);

#endif
