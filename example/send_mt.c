/* Usage: send_mt HOST PORT CLIENT_MSG_ID IMEI PAYLOAD */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { uint32_t client_msg_id, id_reference; int16_t status; } ConfirmationInfo;

int directip_send_mt(const char *host, int port, uint32_t client_msg_id, const char *imei,
                     const char *payload, int payload_len, ConfirmationInfo *confirmation);

int main(int argc, char **argv)
{
    ConfirmationInfo c = {0};
    int rc = directip_send_mt(argv[1], atoi(argv[2]), strtoul(argv[3], NULL, 10), argv[4],
                              argv[5], strlen(argv[5]), &c);
    printf("%d %u %u %d\n", rc, c.client_msg_id, c.id_reference, c.status);
    return rc;
}
