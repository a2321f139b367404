/* Plain stand-in for the depth cameras' SDK (vriapi2t.dll), which can't be had here: the calls
 * VriApi makes, for three cameras whose depth frames (16-bit, millimetres) show two feet in front
 * of the camera, a little different per camera. Built as libvriapi2t.so beside Foot_cmd.exe. */
#include <stdbool.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/types.h>

#define CAMERAS 3
#define WIDTH 640
#define HEIGHT 480

static const char *serials[CAMERAS] = {"VRI2T0001", "VRI2T0002", "VRI2T0003"};
static const char *version = "vriapi2t stand-in 1.0";
static bool streaming[CAMERAS];
static int brightness[CAMERAS];

int VriOpenDevice(void) { return CAMERAS; }

void VriGetSDKVer(const char **data, int *len)
{
    *data = version;
    *len = (int)strlen(version);
}

static bool valid(int index) { return index >= 0 && index < CAMERAS; }

int VriOpenStreamDepth(int index)
{
    if (!valid(index))
        return 0;
    streaming[index] = true;
    return 1;
}

int VriCloseStreamDepth(int index)
{
    if (!valid(index))
        return 0;
    streaming[index] = false;
    return 1;
}

int VriClearBuf(int index) { return valid(index) ? 1 : 0; }

bool VriSetBRIGHTNESS(int index, int value)
{
    if (!valid(index))
        return false;
    brightness[index] = value;
    return true;
}

bool VriSetCamExp(int index, int value) { return valid(index) && value > 0; }

bool VriGetCamSN(int index, const char **data, int *len)
{
    if (!valid(index))
        return false;
    *data = serials[index];
    *len = (int)strlen(serials[index]);
    return true;
}

/* Writes the cameras' serials into dir/DeviceInfo.txt, making dir when missing. */
bool VriSaveDeviceInfo(const char *dir)
{
    char path[4096];
    mkdir(dir, 0755);
    snprintf(path, sizeof path, "%s/DeviceInfo.txt", dir);
    FILE *f = fopen(path, "w");
    if (!f)
        return false;
    for (int i = 0; i < CAMERAS; i++)
        fprintf(f, "camera%d=%s\n", i, serials[i]);
    fclose(f);
    return true;
}

/* Two feet (ellipses, soles facing the camera) about 550 mm away, 580 px focal length: the
 * left foot about 70 mm left of the centre, the right one 70 mm right. */
static uint16_t *depth_frame(int index)
{
    uint16_t *frame = calloc(WIDTH * HEIGHT, sizeof(uint16_t));
    const double f = 580.0, base = 550.0 + index * 3;
    const double length = 248.0 + index, width = 96.0 - index;
    for (int foot = -1; foot <= 1; foot += 2)
    {
        double cx = WIDTH / 2 + foot * 70.0 * f / base + index * 2, cy = HEIGHT / 2 - index;
        double rx = width / 2 * f / base, ry = length / 2 * f / base;
        for (int y = 0; y < HEIGHT; y++)
            for (int x = 0; x < WIDTH; x++)
            {
                double dx = (x - cx) / rx, dy = (y - cy) / ry, r = dx * dx + dy * dy;
                if (r <= 1.0)
                    frame[y * WIDTH + x] = (uint16_t)(base + 30.0 * r);
            }
    }
    return frame;
}

bool VriGetDepth(int index, int *w, int *h, int *type, void **data)
{
    if (!valid(index) || !streaming[index])
        return false;
    *w = WIDTH;
    *h = HEIGHT;
    *type = 2;
    *data = depth_frame(index);
    return true;
}

bool VriGetDepthWaitFor(int index, int *w, int *h, int *type, void **data)
{
    return VriGetDepth(index, w, h, type, data);
}

bool VriFreeImage(void *data)
{
    free(data);
    return true;
}
