/* Stand-in for Windows' winmm.dll sound device, for running the alarm clock under Mono where
 * winmm.dll does not exist. It holds only the waveOut calls that NAudio's WaveOut makes here.
 * Each call succeeds as winmm's would and headers get winmm's flags. The buffers written are
 * the audio that would be heard: where the environment variable WINMM_OUT names a file, their
 * bytes are appended to it. NAudio opens the device with a window callback, which native code
 * can't reach under Mono, so no buffer is ever handed back: a sound plays until it is stopped. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define WHDR_DONE 0x1
#define WHDR_PREPARED 0x2
#define WHDR_INQUEUE 0x10

typedef struct
{
    const char *data;
    uint32_t bufferLength;
    uint32_t bytesRecorded;
    uintptr_t user;
    uint32_t flags;
    uint32_t loops;
    void *next;
    uintptr_t reserved;
} WaveHeader;

static intptr_t lastHandle;

int waveOutOpen(intptr_t *handle, uintptr_t deviceId, const void *format, uintptr_t callback,
                uintptr_t instance, uint32_t flags)
{
    *handle = ++lastHandle;
    return 0;
}

int waveOutPrepareHeader(intptr_t handle, WaveHeader *header, uint32_t size)
{
    header->flags = (header->flags & ~WHDR_DONE) | WHDR_PREPARED;
    return 0;
}

int waveOutWrite(intptr_t handle, WaveHeader *header, uint32_t size)
{
    const char *path = getenv("WINMM_OUT");
    header->flags = (header->flags & ~WHDR_DONE) | WHDR_INQUEUE;
    if (path != NULL && *path != '\0')
    {
        FILE *file = fopen(path, "ab");
        if (file != NULL)
        {
            fwrite(header->data, 1, header->bufferLength, file);
            fclose(file);
        }
    }
    return 0;
}

int waveOutReset(intptr_t handle)
{
    return 0;
}

int waveOutUnprepareHeader(intptr_t handle, WaveHeader *header, uint32_t size)
{
    header->flags &= ~WHDR_PREPARED;
    return 0;
}

int waveOutClose(intptr_t handle)
{
    return 0;
}
