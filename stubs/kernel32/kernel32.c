/*
 * Stand-in for three of Windows' Kernel32 console calls, GetStdHandle,
 * GetConsoleScreenBufferInfo and SetConsoleTextAttribute, so that cecho runs under Mono on a
 * terminal. Mono binds these calls to the symbols already in the process, so this library is
 * loaded with LD_PRELOAD. A handle is a file descriptor, and an attribute is written to it as
 * an ANSI SGR sequence.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

typedef struct
{
    int16_t x, y;
} coord;

/* The CONSOLE_SCREEN_BUFFER_INFO layout: eleven 16-bit fields. */
typedef struct
{
    coord size;
    coord current_position;
    int16_t attributes;
    int16_t window[4];
    coord maximum_window_size;
} screen_buffer_info;

/* Grey on black, the console's attribute until one is set. */
static int current = 0x07;

/* STD_INPUT_HANDLE, STD_OUTPUT_HANDLE and STD_ERROR_HANDLE (-10, -11, -12) become 0, 1, 2. */
intptr_t GetStdHandle(int handle)
{
    return -10 - handle;
}

int GetConsoleScreenBufferInfo(intptr_t handle, screen_buffer_info *info)
{
    memset(info, 0, sizeof *info);
    info->attributes = current;
    return 1;
}

/* Windows orders the colour bits blue, green, red; ANSI orders them red, green, blue. */
static int ansi_colour(int bits)
{
    return (bits & 1) << 2 | (bits & 2) | (bits & 4) >> 2;
}

int SetConsoleTextAttribute(intptr_t handle, int attributes)
{
    char sequence[16];
    int foreground = (attributes & 0x08 ? 90 : 30) + ansi_colour(attributes);
    int background = (attributes & 0x80 ? 100 : 40) + ansi_colour(attributes >> 4);
    int length = snprintf(sequence, sizeof sequence, "\x1b[%d;%dm", foreground, background);

    current = attributes;
    return write((int)handle, sequence, length) == length;
}
