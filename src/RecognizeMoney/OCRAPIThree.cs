/*
 * Loads a native OCR library at runtime from a folder under the application start path and calls
 * its init and predict entry points through marshalled delegates. The library handle and the
 * predict function pointer are static, so every caller shares them. ocrInitNew and ocrPredictNew
 * each load the library on first use if the handle is still zero. ocrInitNew passes UTF-8 byte
 * buffers to ocrInit, and ocrPredictNew passes the caller's buffers straight to ocrPredict.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using CommonHelper;
using GlobalParams;
using System.Drawing.Imaging;
using System.Text;
using M_Model;
using ResourceLookup;
namespace RecognizeMoney
{
    /// <summary>
    /// 新版本OCR识别类 - 支持动态加载 libocrpredict.dll
    /// </summary>
    public class OCRAPIThree
    {
        // 定义非托管方法调用的委托类型 - 必须与 DLL 中的方法签名完全一致
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private delegate bool ocrInitHandle(
            byte[] pszPara, // const char* pszPara
            byte[] pszErrBuf // char* pszErrBuf - 注意：不是 IntPtr，是字节数组
        );

        /// <summary>
        /// The caller owns both byte arrays; the result is read back from rstStr after the native
        /// call returns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private delegate int ocrPredictHandle(
            byte[] imData,    // unsigned char*
            int imLen,        // int
            byte[] rstStr,    // unsigned char* - 注意：不是 IntPtr
            int strLen        // int
        );
        private static string appStartPath = GlobalMemory.AppStartPath;
        private static string basePath = Path.Combine(appStartPath, @"OCRTH");

        // 动态加载DLL的句柄和函数指针
        private static IntPtr ocrTHDllHandle = IntPtr.Zero;
        private static bool isInitialized = false;
        /// <summary>
        /// Resolved on the first ocrPredictNew call and reused after that, though a new delegate is
        /// still built on every call.
        /// </summary>
        private static IntPtr ocrPredictFuncPtr = IntPtr.Zero;

        private static string GetResourceString(int id)
        {
            return StringResources.GetString(id);
        }

        /// <summary>
        /// 加载 libocrpredict.dll 及其依赖库
        /// </summary>
        private static IntPtr LoadOCRTHLibrary()
        {
            // Once the handle is set, this returns it so the libraries are not loaded again.
            if (ocrTHDllHandle != IntPtr.Zero)
            {
                return ocrTHDllHandle;
            }
            // Libraries load in array order, so the entries before libocrpredict.dll are already
            // in the process when it loads.
            string[] dllNames = new string[]
                {
                GetResourceString(3758),
                GetResourceString(3798),
                GetResourceString(3844),
                GetResourceString(3882),
                "libocrpredict.dll",
                GetResourceString(3972),
                GetResourceString(4014)
                };

            foreach (var name in dllNames)
            {
                string path = Path.Combine(Path.Combine(appStartPath, GetResourceString(4056)), name);
                // Only libocrpredict.dll's handle is kept. A zero handle for any other entry does
                // not stop the loop, so the result depends on that one load alone.
                IntPtr handle = NativeMethodAssembly.LoadLibrary(path);
                if (name == "libocrpredict.dll")
                {
                    ocrTHDllHandle = handle;
                }
            }
            return ocrTHDllHandle;
        }

        #region 初始化
        /// <summary>
        /// 初始化OCR识别库 - 直接调用 libocrpredict.dll 的 ocrInit 方法
        /// </summary>
        public static bool ocrInitNew()
        {
            // 准备参数 - 注意：必须是字节数组，不是 IntPtr
            byte[] para = System.Text.Encoding.UTF8.GetBytes(GetResourceString(3652));
            // The error buffer is as long as the UTF-8 byte length of the resource string.
            byte[] errBuf = System.Text.Encoding.UTF8.GetBytes(GetResourceString(3696)); // 错误缓冲区

            // 如果未加载DLL，先加载
            if (ocrTHDllHandle == IntPtr.Zero)
            {
                ocrTHDllHandle = LoadOCRTHLibrary();
            }
            // If loading gave a zero handle, this returns false before any entry point is
            // resolved.
            if (ocrTHDllHandle == IntPtr.Zero)
            {
                return false;
            }
            // 获取 ocrInit 函数指针
            IntPtr ocrInitFuncPtr = NativeMethodAssembly.GetProcAddress(ocrTHDllHandle, "ocrInit");

            // 创建委托实例
            ocrInitHandle ocrInit = (ocrInitHandle)Marshal.GetDelegateForFunctionPointer(ocrInitFuncPtr, typeof(ocrInitHandle));

            // 调用初始化函数
            bool result = ocrInit(para, errBuf);
            // The boolean from the native ocrInit is returned unchanged.
            return result;
        }
        #endregion

        #region 具体识别
        /// <summary>
        /// OCR识别图片内容 - 直接调用 libocrpredict.dll 的 ocrPredict 方法
        /// </summary>
        public static int ocrPredictNew(byte[] imData, int imLen, byte[] rstStr, int strLen)
        {
            // 如果未加载DLL，先加载
            if (ocrTHDllHandle == IntPtr.Zero)
            {
                // Loads the library here too, so predict can run even when ocrInitNew never loaded
                // it.
                ocrTHDllHandle = LoadOCRTHLibrary();
            }

            // 获取 ocrPredict 函数指针
            if (ocrPredictFuncPtr == IntPtr.Zero)
            {
                // The function pointer is looked up by name once and cached in the static field.
                ocrPredictFuncPtr = NativeMethodAssembly.GetProcAddress(ocrTHDllHandle, "ocrPredict");
            }

            // 创建委托实例
            ocrPredictHandle ocrPredict = (ocrPredictHandle)Marshal.GetDelegateForFunctionPointer(ocrPredictFuncPtr, typeof(ocrPredictHandle));

            // rstStr 参数已由调用者传入

            // 调用识别函数
            int iRet = ocrPredict(imData, imLen, rstStr, strLen);

            // 结果已写入 rstStr 参数中
            return iRet;
        }
        #endregion
        /// <summary>
        /// Only the flag is reset; the library handle and the cached function pointer stay set, so
        /// later calls reuse them.
        /// </summary>
        public static void Close()
        {
            isInitialized = false;
        }
    }

}
