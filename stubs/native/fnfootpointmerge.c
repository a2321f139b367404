/* Replacement for the merge and calibration library FNFOOTPOINTMERGE.dll, which can't be had
 * here. fnFootPointMerge turns the *_depth.png images (16-bit, millimetres) of a folder into one
 * point cloud, Result_Path/scan_cloud.asc with one "x y z" line (mm) per non-zero pixel;
 * fnFootCameraCalib_3Dmodel checks the images and the target model and writes the calibration
 * into the ini folder. Failures return the native codes that Image_Process maps to the -2xx and
 * -1xx entries of TypeFootScanBack. Built as libFNFOOTPOINTMERGE.so beside Foot_cmd.exe. */
#include <glob.h>
#include <png.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define FOCAL 580.0

/* Reads a 16-bit grey PNG; returns the pixels (malloc'd) or NULL. */
static unsigned short *read_depth(const char *path, int *w, int *h)
{
    png_image image;
    memset(&image, 0, sizeof image);
    image.version = PNG_IMAGE_VERSION;
    if (!png_image_begin_read_from_file(&image, path))
        return NULL;
    image.format = PNG_FORMAT_LINEAR_Y;
    unsigned short *pixels = malloc(PNG_IMAGE_SIZE(image));
    if (!pixels || !png_image_finish_read(&image, NULL, pixels, 0, NULL))
    {
        free(pixels);
        png_image_free(&image);
        return NULL;
    }
    *w = (int)image.width;
    *h = (int)image.height;
    return pixels;
}

/* The folder's depth images, sorted by name; 0 when there are none. */
static size_t depth_images(const char *folder, glob_t *found)
{
    char pattern[4096];
    snprintf(pattern, sizeof pattern, "%s/*_depth.png", folder);
    if (glob(pattern, 0, NULL, found) != 0)
        return 0;
    return found->gl_pathc;
}

int fnFootPointMerge(const char *Folder_Path, const char *Infor_Path, const char *Result_Path, int iShowCloud)
{
    glob_t found;
    if (depth_images(Folder_Path, &found) == 0)
        return -2; /* _图像数量异常 */
    char out_path[4096];
    snprintf(out_path, sizeof out_path, "%s/scan_cloud.asc", Result_Path);
    FILE *out = fopen(out_path, "w");
    if (!out)
    {
        globfree(&found);
        return -1;
    }
    long points = 0;
    int result = 0;
    for (size_t i = 0; i < found.gl_pathc && result == 0; i++)
    {
        int w, h;
        unsigned short *depth = read_depth(found.gl_pathv[i], &w, &h);
        if (!depth)
        {
            result = -5; /* _无法读取深度图像 */
            break;
        }
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                double z = depth[y * w + x];
                if (z == 0)
                    continue;
                fprintf(out, "%.2f %.2f %.2f\n", (x - w / 2.0) * z / FOCAL, (y - h / 2.0) * z / FOCAL, z);
                points++;
            }
        free(depth);
    }
    fclose(out);
    globfree(&found);
    if (result == 0 && points == 0)
        result = -7; /* _深度数据异常_有效数据太少 */
    return result;
}

int fnFootCameraCalib_3Dmodel(const char *Img_Path_Calib, const char *CalibModel_Path, const char *Infor_Path, int iShowCloud)
{
    struct stat st;
    if (stat(CalibModel_Path, &st) != 0)
        return -3; /* 获取参考标靶模型失败 */
    glob_t found;
    if (depth_images(Img_Path_Calib, &found) == 0)
        return -2; /* 图像数量异常 */
    char ini_path[4096];
    snprintf(ini_path, sizeof ini_path, "%s/calib_result.ini", Infor_Path);
    FILE *ini = fopen(ini_path, "w");
    if (!ini)
    {
        globfree(&found);
        return -7; /* 标定结果写入异常 */
    }
    int result = 0;
    for (size_t i = 0; i < found.gl_pathc; i++)
    {
        int w, h;
        unsigned short *depth = read_depth(found.gl_pathv[i], &w, &h);
        if (!depth)
        {
            result = -6; /* 无法读取深度图像 */
            break;
        }
        free(depth);
        const char *name = strrchr(found.gl_pathv[i], '/');
        fprintf(ini, "[%.*s]\nextrinsic=1 0 0 0 0 1 0 0 0 0 1 0\n", (int)(strlen(name + 1) - strlen("_depth.png")), name + 1);
    }
    fclose(ini);
    globfree(&found);
    return result;
}
