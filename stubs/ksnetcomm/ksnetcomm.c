/*
 * Stand-in for the payment terminal's library ksnetcomm.dll, which can't be had here.
 * KSCATApproval sends a request telegram over TCP to ip:port, half-closes its sending side and
 * reads the reply until the peer closes. KsnetKSCAT.dll.config maps the module's DllImport to it.
 */
#include <arpa/inet.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#define RESPONSE_SIZE 4096 /* the size of every caller's response buffer */

int KSCATApproval(char *response, const char *ip, int port, const char *request, int requestLen, int option)
{
    struct sockaddr_in addr;
    int fd, sent = 0, read = 0, n;

    (void)option;
    memset(&addr, 0, sizeof addr);
    addr.sin_family = AF_INET;
    addr.sin_port = htons(port);
    if (inet_pton(AF_INET, ip, &addr.sin_addr) != 1)
        return -1;
    fd = socket(AF_INET, SOCK_STREAM, 0);
    if (fd < 0)
        return -1;
    if (connect(fd, (struct sockaddr *)&addr, sizeof addr) != 0) {
        close(fd);
        return -1;
    }
    while (sent < requestLen) {
        n = send(fd, request + sent, requestLen - sent, 0);
        if (n <= 0) {
            close(fd);
            return -1;
        }
        sent += n;
    }
    shutdown(fd, SHUT_WR);
    while (read < RESPONSE_SIZE && (n = recv(fd, response + read, RESPONSE_SIZE - read, 0)) > 0)
        read += n;
    close(fd);
    return read;
}
