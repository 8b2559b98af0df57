/* Stand-in for IPHelper.dll: GetBestIpAddress gives the local IPv4 address the system uses to reach a destination. */
#include <stdint.h>
#include <string.h>
#include <unistd.h>
#include <sys/socket.h>
#include <netinet/in.h>

/* Both addresses are in_addr values (network byte order in memory), as IPAddress.Address holds them.
   Returns 0 on success. Connecting a UDP socket sends nothing; it only selects the route. */
uint32_t GetBestIpAddress(uint32_t destination, uint32_t *best)
{
    struct sockaddr_in addr;
    socklen_t len = sizeof(addr);
    uint32_t result = 1;
    int fd = socket(AF_INET, SOCK_DGRAM, 0);
    if (fd < 0)
        return 1;
    memset(&addr, 0, sizeof(addr));
    addr.sin_family = AF_INET;
    addr.sin_port = htons(9);
    addr.sin_addr.s_addr = destination;
    if (connect(fd, (struct sockaddr *)&addr, sizeof(addr)) == 0 &&
        getsockname(fd, (struct sockaddr *)&addr, &len) == 0)
    {
        *best = addr.sin_addr.s_addr;
        result = 0;
    }
    close(fd);
    return result;
}
