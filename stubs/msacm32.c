/* Stand-in for Windows' Msacm32.dll MP3 codec, for running the alarm clock under Mono where
 * Msacm32.dll does not exist. It holds only the ACM calls that NAudio's Mp3FileReader makes, and
 * hands the decoding on to Debian's libmpg123: it suggests 16-bit PCM at the MP3's rate and
 * channels, and turns each MP3 frame it is given into PCM, as the codec would. */
#include <stdint.h>
#include <stdlib.h>
#include <mpg123.h>

#define MMSYSERR_ERROR 1
#define MMSYSERR_INVALFLAG 10
#define ACMERR_NOTPOSSIBLE 512
#define WAVE_FORMAT_PCM 1
#define WAVE_FORMAT_MPEGLAYER3 0x55
#define ACM_STREAMSIZEF_SOURCE 0
#define ACM_STREAMCONVERTF_START 0x10
#define ACMSTREAMHEADER_STATUSF_DONE 0x10000
#define ACMSTREAMHEADER_STATUSF_PREPARED 0x20000

#pragma pack(push, 2)
typedef struct
{
    uint16_t formatTag;
    uint16_t channels;
    uint32_t sampleRate;
    uint32_t averageBytesPerSecond;
    uint16_t blockAlign;
    uint16_t bitsPerSample;
    uint16_t extraSize;
} WaveFormat;
#pragma pack(pop)

typedef struct
{
    uint32_t size;
    uint32_t status;
    uintptr_t user;
    unsigned char *source;
    uint32_t sourceLength;
    uint32_t sourceLengthUsed;
    uintptr_t sourceUser;
    unsigned char *dest;
    uint32_t destLength;
    uint32_t destLengthUsed;
} StreamHeader;

typedef struct
{
    mpg123_handle *decoder;
    uint32_t sourceBytesPerSecond;
    uint32_t destBytesPerSecond;
    uint16_t destBlockAlign;
} Stream;

int acmFormatSuggest(intptr_t driver, const WaveFormat *source, WaveFormat *dest, uint32_t destSize,
                     uint32_t flags)
{
    if (source->formatTag != WAVE_FORMAT_MPEGLAYER3)
    {
        return ACMERR_NOTPOSSIBLE;
    }
    dest->formatTag = WAVE_FORMAT_PCM;
    dest->channels = source->channels;
    dest->sampleRate = source->sampleRate;
    dest->bitsPerSample = 16;
    dest->blockAlign = 2 * source->channels;
    dest->averageBytesPerSecond = dest->blockAlign * source->sampleRate;
    dest->extraSize = 0;
    return 0;
}

int acmStreamOpen(intptr_t *handle, intptr_t driver, const WaveFormat *source, const WaveFormat *dest,
                  const void *filter, uintptr_t callback, uintptr_t instance, uint32_t flags)
{
    Stream *stream;
    if (source->formatTag != WAVE_FORMAT_MPEGLAYER3 || dest->formatTag != WAVE_FORMAT_PCM || dest->bitsPerSample != 16)
    {
        return ACMERR_NOTPOSSIBLE;
    }
    stream = calloc(1, sizeof(Stream));
    mpg123_init();
    stream->decoder = mpg123_new(NULL, NULL);
    mpg123_param(stream->decoder, MPG123_ADD_FLAGS, MPG123_NO_READAHEAD | MPG123_QUIET, 0);
    mpg123_format_none(stream->decoder);
    mpg123_format(stream->decoder, dest->sampleRate, dest->channels, MPG123_ENC_SIGNED_16);
    mpg123_open_feed(stream->decoder);
    stream->sourceBytesPerSecond = source->averageBytesPerSecond > 0 ? source->averageBytesPerSecond : 1;
    stream->destBytesPerSecond = dest->averageBytesPerSecond;
    stream->destBlockAlign = dest->blockAlign;
    *handle = (intptr_t)stream;
    return 0;
}

int acmStreamSize(intptr_t handle, uint32_t input, uint32_t *output, uint32_t flags)
{
    Stream *stream = (Stream *)handle;
    if (flags != ACM_STREAMSIZEF_SOURCE)
    {
        return MMSYSERR_INVALFLAG;
    }
    /* the PCM that input bytes at the MP3's bit rate give, and one frame more for rounding */
    *output = (uint32_t)((uint64_t)input * stream->destBytesPerSecond / stream->sourceBytesPerSecond)
              + 1152 * stream->destBlockAlign;
    return 0;
}

int acmStreamPrepareHeader(intptr_t handle, StreamHeader *header, uint32_t flags)
{
    header->status = (header->status & ~ACMSTREAMHEADER_STATUSF_DONE) | ACMSTREAMHEADER_STATUSF_PREPARED;
    return 0;
}

int acmStreamConvert(intptr_t handle, StreamHeader *header, uint32_t flags)
{
    Stream *stream = (Stream *)handle;
    size_t done = 0, total;
    int result;
    if (flags & ACM_STREAMCONVERTF_START)
    {
        mpg123_open_feed(stream->decoder);
    }
    result = mpg123_decode(stream->decoder, header->source, header->sourceLength, header->dest, header->destLength, &done);
    total = done;
    while ((result == MPG123_OK || result == MPG123_NEW_FORMAT) && total < header->destLength)
    {
        result = mpg123_decode(stream->decoder, NULL, 0, header->dest + total, header->destLength - total, &done);
        total += done;
    }
    if (result == MPG123_ERR)
    {
        return MMSYSERR_ERROR;
    }
    header->sourceLengthUsed = header->sourceLength;
    header->destLengthUsed = (uint32_t)total;
    header->status |= ACMSTREAMHEADER_STATUSF_DONE;
    return 0;
}

int acmStreamUnprepareHeader(intptr_t handle, StreamHeader *header, uint32_t flags)
{
    header->status &= ~ACMSTREAMHEADER_STATUSF_PREPARED;
    return 0;
}

int acmStreamClose(intptr_t handle, uint32_t flags)
{
    Stream *stream = (Stream *)handle;
    mpg123_delete(stream->decoder);
    free(stream);
    return 0;
}
