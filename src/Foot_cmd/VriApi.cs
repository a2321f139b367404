/*
 * Declares the P/Invoke surface for two native libraries and a code table for reading their
 * integer results. One library drives the scanner: it opens and closes the device and per-camera
 * streams, returns depth, IR and point-cloud frames as native pointers with width, height and
 * type, and reports serial numbers, intrinsics and extrinsics. The other library runs calibration
 * and foot point-cloud merging on files named by path strings. Every import uses the Cdecl
 * convention and passes strings as ANSI, and only GetSDKVersion does managed work of its own.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Policy;

namespace Foot_cmd
{
    /// <summary>
    /// Holds only static members: the result-code enum, the extern declarations and one helper, so
    /// callers use it without creating an instance.
    /// </summary>
    internal class VriApi
    {

        /// <summary>
        /// 初始化结果返回代码
        /// </summary>
        public enum TypeFootScanBack
        {
            /// <summary>
            /// 程序运行正常
            /// </summary>
            程序运行正常 = 0,
            /// <summary>
            /// 程序运行异常
            /// </summary>
            程序运行异常 = -1,
            /// <summary>
            /// 扫描仪未进行联网激活
            /// </summary>
            扫描仪未进行联网激活 = -2,
            /// <summary>
            /// 扫描仪已激活成功
            /// </summary>
            扫描仪已激活成功 = 2,
            /// <summary>
            /// 接口异常提示用户有可能设备损坏或者使用了新硬件设备
            /// </summary>
            读取的设备号出错_提示用户有可能设备损坏_或者是使用了新的扫描仪设备_设备出错_扫描功能禁用 = -3,
            /// <summary>
            /// 扫描仪接口异常
            /// </summary>
            扫描仪接口VriGetDevSN异常 = -4,
            /// <summary>
            /// 建模成功
            /// </summary>
            建模成功 = 1000,
            /// <summary>
            /// asc文件不存在
            /// </summary>
            asc文件不存在 = 1001,
            /// <summary>
            /// asc文件格式错误
            /// </summary>
            asc文件格式错误 = 1002,
            /// <summary>
            /// 点云文件文件不是双脚
            /// </summary>
            点云错误不是双脚 = 1003,
            /// <summary>
            /// template文件错误
            /// </summary>
            template文件错误 = 1004,
            /// <summary>
            /// license错误
            /// </summary>
            license错误 = 1005,

            /// <summary>
            /// Codes in the minus-hundreds block are named for calibration and those in the
            /// minus-two-hundreds block for point-cloud merging. An int returned by a native call
            /// can be cast straight to this enum, for example (TypeFootScanBack)(-107), and a value
            /// not listed here still casts but shows as a bare number.
            /// </summary>
            标定功能接口发生异常 = -100,
            相机序号异常_请重新确认各相机顺序 = -101,
            图像数量异常 = -102,
            获取参考标靶模型失败 = -103,
            无法获取相机内参文件 = -104,
            相机初始坐标异常 = -105,
            无法读取深度图像 = -106,
            标定结果写入异常_检测权限或ini路径是否正常 = -107,
            标定标靶放置错误_旋转90度后重新标定 = -108,

            /// <summary>
            /// The leading underscore keeps these names distinct from the matching calibration
            /// entries above, since enum member names must be unique; for example, -201 pairs with
            /// -101.
            /// </summary>
            _点云合成功能接口发生异常 = -200,
            _相机序号异常_请重新确认各相机顺序 = -201,
            _图像数量异常 = -202,
            _无法读取相机内参文件 = -203,
            _相机初始坐标异常 = -204,
            _无法读取深度图像 = -205,
            _无法读取外参文件 = -206,
            _深度数据异常_有效数据太少 = -207,
        }

        /// <summary>
        /// Both names are plain file names, so the runtime resolves them through the normal DLL
        /// search order when an import is first called. If a file is missing, that first call
        /// throws DllNotFoundException.
        /// </summary>
        private const string DllName_vriapi2t = "vriapi2t.dll";
        private const string DllName = "FNFOOTPOINTMERGE.dll";

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriOpenDevice();

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriUninitCloseDevice();

        /// <summary>
        /// Reports the version as a native pointer and a length rather than a managed string, and
        /// GetSDKVersion below turns the pair into text.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern void VriGetSDKVer(out IntPtr version, out int length);

        /// <summary>
        /// In each stream and frame call, index picks one camera of the device, and the same index
        /// ties a stream to the frames read from it.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriOpenStreamDepth(int index);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriCloseStreamDepth(int index);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriOpenStreamIR(int index);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriCloseStreamIR(int index);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriOpenStreamDepthIR(int index);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriCloseStreamDepthIR(int index);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VriClearBuf(int index);

        /// <summary>
        /// The return is marshalled as a one-byte bool to match the native result; without the
        /// attribute the default four-byte BOOL would be read. The bool argument keeps the default
        /// four-byte marshalling.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriSetSpecklePatterns(int index, bool value);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriSetBRIGHTNESS(int index, int value);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriSetCamExp(int index, int value);

        /// <summary>
        /// Serial numbers come back as pointer and length and can be read with
        /// Marshal.PtrToStringAnsi, as GetSDKVersion does.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetCamSN(int index, out IntPtr data, out int len);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetDevSN(int index, out IntPtr data, out int len);

        /// <summary>
        /// Returns the image size in pixels plus principal point (px, py) and focal lengths (fx,
        /// fy) as separate out values.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetINTRINSICS(int index, out int w, out int h, out float px, out float py, out float fx, out float fy);

        /// <summary>
        /// Extrinsics arrive only as a pointer with no length or type, so the native side alone
        /// decides the layout that a reader of this pointer must follow.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetEXTRINSICS(int index, out IntPtr extr);

        /// <summary>
        /// Frame getters share one pattern: width, height, a pixel type code and a pointer to
        /// native image memory, which is not copied into managed arrays here.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetIR(int index, out int w, out int h, out int type, out IntPtr data);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetDepth(int index, out int w, out int h, out int type, out IntPtr data);

        /// <summary>
        /// Fills a depth frame and an IR frame in one call, each with its own size, type and
        /// pointer.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetDepthIR(int index, out int w, out int h, out int type, out IntPtr data,
        out int w_ir, out int h_ir, out int type_ir, out IntPtr data_ir);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetPointCloud(int index, out int w, out int h, out int type, out IntPtr data);

        /// <summary>
        /// The WaitFor variants have the same signatures and outputs as their counterparts above,
        /// so callers can switch between them without changing how results are read.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetIRWaitFor(int index, out int w, out int h, out int type, out IntPtr data);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetDepthWaitFor(int index, out int w, out int h, out int type, out IntPtr data);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetDepthIRWaitFor(int index, out int w, out int h, out int type, out IntPtr data,
        out int w_ir, out int h_ir, out int type_ir, out IntPtr data_ir);

        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriGetPointCloudWaitFor(int index, out int w, out int h, out int type, out IntPtr data);

        /// <summary>
        /// Takes one native pointer, such as the data output of a frame getter, and reports success
        /// as a one-byte bool.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriFreeImage(IntPtr data);

        /// <summary>
        /// The directory is converted to ANSI, so characters outside the current ANSI code page
        /// cannot reach the native side unchanged.
        /// </summary>
        [DllImport(DllName_vriapi2t, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool VriSaveDeviceInfo([MarshalAs(UnmanagedType.LPStr)] string dir);


        /// <summary>
        /// Merge entry point: three path strings plus an int display flag, returning an int that
        /// can be read through TypeFootScanBack.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int fnFootPointMerge(
            [MarshalAs(UnmanagedType.LPStr)] string Folder_Path,
            [MarshalAs(UnmanagedType.LPStr)] string Infor_Path,
            [MarshalAs(UnmanagedType.LPStr)] string Result_Path, int iShowCloud);

        /// <summary>
        /// Calibration from images at the given path, with results written to the path given as
        /// Infor_Path.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int fnFootCameraCalib_Chess(
            [MarshalAs(UnmanagedType.LPStr)] string Img_Path_Calib1,
            [MarshalAs(UnmanagedType.LPStr)] string Infor_Path);

        /// <summary>
        /// Calibration against a reference model file, with the same int flag convention as
        /// fnFootPointMerge.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int fnFootCameraCalib_3Dmodel(
            [MarshalAs(UnmanagedType.LPStr)] string Img_Path_Calib,
            [MarshalAs(UnmanagedType.LPStr)] string CalibModel_Path,
            [MarshalAs(UnmanagedType.LPStr)] string Infor_Path, int iShowCloud);


        /// <summary>
        /// Returns the native SDK version as a managed string by pairing the raw pointer call with
        /// an ANSI copy.
        /// </summary>
        public static string GetSDKVersion()
        {
            VriGetSDKVer(out IntPtr version, out int length);
            // Copies exactly length bytes, so the result does not rely on a terminating zero. The
            // native pointer is not released here.
            return Marshal.PtrToStringAnsi(version, length);
        }
    }
}
