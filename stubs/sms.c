/*
 * Stand-in for sms.dll, the native driver of the GSM modem that MessageDevice
 * drives. It is not the real driver: the modem on COM port n is the file
 * COM<n> in the folder named by SMS_PORTS (the current folder when unset);
 * the file being there means the modem is plugged in, and each text sent
 * is appended to it as one line "<number>\t<text>".
 * Built into libsms.so, the name Mono looks for when code asks for sms.dll.
 */
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static FILE *modem;

unsigned int Sms_Disconnection(void)
{
    if (modem == NULL)
    {
        return 0;
    }
    fclose(modem);
    modem = NULL;
    return 1;
}

unsigned int Sms_Connection(const char *copyRight, unsigned int comPort, unsigned int baudRate,
                            char **mobileType, char **copyRightToCom)
{
    const char *dir = getenv("SMS_PORTS");
    char path[4096];
    int fd;

    Sms_Disconnection();
    snprintf(path, sizeof path, "%s/COM%u", dir != NULL && *dir ? dir : ".", comPort);
    fd = open(path, O_WRONLY | O_APPEND);
    if (fd < 0 || (modem = fdopen(fd, "a")) == NULL)
    {
        return 0;
    }
    *mobileType = strdup(path);
    *copyRightToCom = strdup(copyRight);
    return 1;
}

unsigned int Sms_Send(const char *telNum, const char *text)
{
    if (modem == NULL)
    {
        return 0;
    }
    fprintf(modem, "%s\t%s\n", telNum, text);
    fflush(modem);
    return 1;
}
