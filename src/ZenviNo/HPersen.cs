/*
 * Wraps a line-profile height sensor, driven through the LCFDevice API, as a CamerBase camera. A
 * static scan fills a device list and count shared by all instances; ConnectDev opens the
 * configured host and port, sizes the line buffers and registers UserEventCallbackHandle to
 * receive device events. When the device reports that its contour cache has reached its threshold
 * in batch mode, the callback calls ExportData. ExportData copies the cached height and intensity
 * data, scales them and builds real-valued Halcon images. It then runs the height image through
 * AffineImage, releases the base wait handles and display callback, and finally stops capture and
 * clears the cache and encoder count. The setter methods push exposure, gain, trigger mode and
 * cache threshold to the device, and they store the new value only after the device accepts it.
 */
using HalconDotNet;
using NORNEVO;
using Garretor.Logging.NLog;
using LCF_Csharp_DEMO;
using Newtonsoft.Json;
using QT.VisionWindow;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// Instances are serialized. The fields marked NonSerialized hold per-call device results and
    /// come back with default values. After deserialization, OnDeSerializedMethod runs.
    /// </summary>
    [Serializable()]
    public class HPersen : CamerBase
    {
        /// <summary>
        /// Holds the delegate passed to LCF_RegisterEventCallback, so that this instance keeps a
        /// reference to it after ConnectDev returns.
        /// </summary>
        private LCF_UserEventCallbackHandleDelegate eventCallback;
        [NonSerialized]
        private LCF_StatusTypeDef ret;
        [NonSerialized]
        private LCF_Result_t lcf_result;     ///相机回调一次返回的轮廓数据信息

        static uint deviceNumber = 0;
        /// <summary>
        /// Receives height values from continuous-mode result events at offset g_CallbackIndex.
        /// ConnectDev sizes it to max_resolution_X * 4000, which is 4000 entries with the default
        /// of 1.
        /// </summary>
        private int[] g_Height_Buf;
        /// <summary>
        /// Intensity counterpart of g_Height_Buf. It has the same size and the same write offset,
        /// so entry i of each buffer belongs to the same point.
        /// </summary>
        private short[] g_Gray_Buf;
        /// <summary>
        /// Allocated by ConnectDev with max_resolution_Y entries.
        /// </summary>
        private short[] Signal_Buf;
        static LCF_DeviceEthPara_t[] lCF_DeviceEthPara_Ts;
        /// <summary>
        /// Declared with new, so this property hides the base member. Code that reaches the object
        /// through a CamerBase reference gets the base member, not this one. Both read and write
        /// _ExposeTime.
        /// </summary>
        public new float m_ExposeTime
        {
            get
            {
                return _ExposeTime;
            }

            set
            {
                _ExposeTime = value;
            }
        }
        /// <summary>
        /// Holds 0 for internal trigger, 1 for encoder and 2 for external, as SetTriggerMode stores
        /// them. UserEventCallbackHandle and CaptureImage branch on this value.
        /// </summary>
        public new int m_TrigerMode
        {
            get
            {
                return _TrigerMode;
            }

            set
            {
                _TrigerMode = value;
            }
        }
        /// <summary>
        /// Reused on every export: GenImage1 regenerates the height image in place. m_ImageI gets
        /// the intensity image, but only m_ImageH is published as BeforeImage.
        /// </summary>
        HImageEX m_ImageH = new HImageEX();
        HImageEX m_ImageI = new HImageEX();

        internal float currentPulseWidth = 60;
        internal int currentFIR = 16;
        internal int currentPeakDection = 16;
        internal int currentThreshold = 17;
        internal int currentAverageIntensityFilter = 16;
        internal int currentXFilter = 3;
        internal int currentFreq = 3000;
        internal float currentRefractiveIndex = 1;
        internal bool iSThickness = false;
        internal bool isExternalPulsingEnabled = false;
        internal bool isshowtimeEnabled = false;
        /// <summary>
        /// Multiplied by 4000 in ConnectDev to size the height and gray buffers.
        /// </summary>
        internal int max_resolution_X = 1;
        internal int max_resolution_Y = 1;
        public string s_Gain = "GAIN_1";
        internal bool lineCallback = false;
        internal bool isThickness = false;

        /// <summary>
        /// Host passed to LCF_ConnectDevice. The connection uses this value, not an entry from the
        /// scan list.
        /// </summary>
        internal string _cameraID = "192.168.1.188";  //IP地址
        /// <summary>
        /// Cast to ushort when connecting, so a value above 65535 wraps; for example, 65537 becomes
        /// 1.
        /// </summary>
        internal int controllerPort = 58080; //接收端口
        /// <summary>
        /// Updated by SetoutlineNum, and only after the device has accepted the new threshold.
        /// </summary>
        internal int BatchLength = 1000;//缓存轮廓数
        internal LayerSelection layer = LayerSelection.Top;
        /// <summary>
        /// Handle used by every device call in this class. It still holds the last value after
        /// LCF_CloseDevice.
        /// </summary>
        internal int g_handler = 0;       ///当前连接设备句柄
        internal TRIGGER_MODE tRIGGER_ = TRIGGER_MODE.软触发;
        /// <summary>
        /// Write offset into g_Height_Buf and g_Gray_Buf. It advances by x_count * y_count for each
        /// result that fits.
        /// </summary>
        int g_CallbackIndex = 0;
        /// <summary>
        /// Never assigned in this class, so it stays 2. The continuous copy path in the callback
        /// runs only when this is 1.
        /// </summary>
        int g_GetDataMethod = 2;       ///1:连续测量；2：批量测量


        /// <summary>
        /// Only passes the device type to the base class; it does not contact the device.
        /// </summary>
        public HPersen(DeviceType _DeviceType) : base(_DeviceType)
        {

        }

        /// <summary>
        /// Results are kept in static fields, so every instance shares the last scan, and
        /// ConnectDev reads deviceNumber from here; until a scan has found a sensor, ConnectDev
        /// skips the device call and leaves the instance not connected.
        /// </summary>
        public static new void SearchCameras(out List<CamInfo> m_CamInfoList)
        {
            // Created before the try so the out parameter is always assigned. If the scan throws,
            // the caller gets the entries added before the failure, or an empty list.
            m_CamInfoList = new List<CamInfo>();
            try
            {
                // Replaces the shared array and count from any earlier scan, for every instance.
                LCFDevice.LCF_ScanDeviceList(out lCF_DeviceEthPara_Ts, out deviceNumber);
                if (deviceNumber != 0)
                {
                    foreach (LCF_DeviceEthPara_t item in lCF_DeviceEthPara_Ts)
                    {
                        CamInfo m_CamInfo = new CamInfo();
                        // Every name field is "HPS_" plus the IP, so the Contains check below
                        // holds for each scanned entry.
                        m_CamInfo.m_CamName = "HPS_" + item.ip_addr;
                        m_CamInfo.m_SerialNO = "HPS_" + item.ip_addr;
                        m_CamInfo.m_UniqueName = "HPS_" + item.ip_addr;
                        m_CamInfo.m_MaskName = "HPS_" + item.ip_addr;
                        // Stores the bare IP, without the prefix.
                        m_CamInfo.m_Manufacturer = item.ip_addr;
                        if (m_CamInfo.m_MaskName.Contains("HPS_")) m_CamInfoList.Add(m_CamInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        public override void ConnectDev()
        {
            try
            {
                // Closes whatever handle g_handler holds first, so reconnecting does not leave an
                // earlier session open.
                DisConnectDev();
                // When no scan has found a device, the connect call is skipped and the instance
                // stays not connected.
                if (deviceNumber != 0)
                {
                    // On a non-success status the method returns before allocating buffers or
                    // registering the callback.
                    ret = LCFDevice.LCF_ConnectDevice(_cameraID, (ushort)controllerPort, out g_handler);
                    if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                    {
                        m_bConnected = false;
                        return;
                    }
                }
                else
                {
                    m_bConnected = false;
                    return;
                }

                m_bConnected = true;
                // The buffers are reallocated on every successful connect, which discards any data
                // held from a previous session.
                g_Height_Buf = new int[max_resolution_X * 4000];
                g_Gray_Buf = new short[max_resolution_X * 4000];
                Signal_Buf = new short[max_resolution_Y];
                // The delegate is stored in the field before registration, so the reference exists
                // for as long as this instance holds it.
                eventCallback = new LCF_UserEventCallbackHandleDelegate(UserEventCallbackHandle);
                // Registered with IntPtr.Zero as the user parameter. Every device event then
                // reaches UserEventCallbackHandle.
                LCFDevice.LCF_RegisterEventCallback(eventCallback, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                // Any exception during connect leaves the instance marked not connected and shows
                // a warning box, in addition to the log entry.
                m_bConnected = false;
                UI_MessageBox.Instance.MessageBoxShow("打开相机失败！", TipType.Warn);
                Log.SaveError(ex);
            }
        }
        public override void DisConnectDev()
        {
            try
            {
                // Called even when nothing is connected. m_bConnected is cleared only if the close
                // call does not throw.
                LCFDevice.LCF_CloseDevice(g_handler);
                m_bConnected = false;
            }
            catch (Exception ex)
            {
                UI_MessageBox.Instance.MessageBoxShow("关闭相机失败！", TipType.Warn);
                Log.SaveError(ex);
            }

        }
        /// <summary>
        /// Dispatches device events: four data record kinds under DataRecv, plus Disconnect. Any
        /// other event type or record ID is ignored.
        /// </summary>
        public void UserEventCallbackHandle(int handle, ref LCF_EventCallbackArgs_t arg, IntPtr userPara)
        {
            if (arg.eventType == LCF_EventTypeDef.LCF_EventType_DataRecv)
            {
                if (arg.rid == LCF_DataRid_t.LCF_RID_RESULT)        ///连续测量回调，量高值和光强值
                {
                    lcf_result = LCFDevice.getLCFResult(arg.data);
                    // Copies the result only in encoder mode with continuous data retrieval. In
                    // every other combination the result is decoded into lcf_result and then left
                    // unused here.
                    if (m_TrigerMode == 1 && g_GetDataMethod == 1)
                    {
                        // Example: index 3000, x_count 800 and y_count 1 give 3800 < 4000, so the
                        // result is copied and the index becomes 3800. The next 800 would reach
                        // 4600, so that result is dropped without notice.
                        if (g_CallbackIndex + (lcf_result.x_count * lcf_result.y_count) < g_Height_Buf.Length)    ///缓存区足够大
                        {
                            // Height and intensity are copied at the same offset, so the two
                            // buffers stay aligned.
                            Marshal.Copy(lcf_result.height, g_Height_Buf, g_CallbackIndex, ((int)lcf_result.x_count * (int)lcf_result.y_count));
                            Marshal.Copy(lcf_result.intensity, g_Gray_Buf, g_CallbackIndex, ((int)lcf_result.x_count * (int)lcf_result.y_count));
                            g_CallbackIndex += ((int)lcf_result.x_count * (int)lcf_result.y_count);
                        }
                    }
                }
                else if (arg.rid == LCF_DataRid_t.LCF_RID_CACHE_REACH_THRE) //缓存轮廓数达到阈值触发，可通过修改cache_countour_threshold参数修改阈值的大小
                {
                    // The external trigger (stored mode 2) is the encoder with a port trigger, so
                    // it exports like the encoder mode.
                    if ((m_TrigerMode == 1 || m_TrigerMode == 2) && g_GetDataMethod == 2)      ///批量测量并且编码器模式
                    {
                        ExportData(0);          ///获取当前缓存的数据,获取所有缓存的轮廓数据
                    }
                    else if (m_TrigerMode == 0 && g_GetDataMethod == 2) ///批量测量并且内触发模式
                    {
                        // Trigger mode 0 exports the same way. Any other mode value, or method 1,
                        // leaves the cache for the next event.
                        ExportData(0);          ///获取当前缓存的数据,获取所有缓存的轮廓数据
                    }
                }
                else if (arg.rid == LCF_DataRid_t.LCF_RID_IO_ASYNC_EVENT) //IO端口触发事件（在编码器触发下，按下紧急停止按钮可触发此回调）
                {
                    // The event data carries the port in byte 0 and the function in byte 1. Values
                    // not listed below leave the matching text empty.
                    LCF_IO_Port_t port = (LCF_IO_Port_t)Marshal.ReadByte(arg.data, 0);
                    LCF_IO_Func_t func = (LCF_IO_Func_t)Marshal.ReadByte(arg.data, 1);
                    string port_msg = "";
                    string func_msg = "";
                    if (port == LCF_IO_Port_t.LCF_IO_IN0)
                    {
                        port_msg = "IN0";
                    }
                    else if (port == LCF_IO_Port_t.LCF_IO_IN1)
                    {
                        port_msg = "IN1";
                    }

                    if (func == LCF_IO_Func_t.LCF_IO_Func_StartSample)
                    {
                        func_msg = "StartSample";
                    }
                    else if (func == LCF_IO_Func_t.LCF_IO_Func_StopSample)
                    {
                        func_msg = "StopSample";
                    }
                    else if (func == LCF_IO_Func_t.LCF_IO_Func_ClearCache)
                    {
                        func_msg = "ClearCache";
                    }
                    else if (func == LCF_IO_Func_t.LCF_IO_Func_AsyncNotice)
                    {
                        func_msg = "AsyncNotice";
                    }
                    string msg = "IO port trigger event-->" + port_msg + ":" + func_msg;
                }
                else if (arg.rid == LCF_DataRid_t.LCF_RID_API_CALL_EXCEPTION)   ///API调用过程中异常，API入参不合法等，可根据错误消息修改参数
                {
                    // The data pointer holds an ANSI error text, which is shown in red in the
                    // output window.
                    string exception = Marshal.PtrToStringAnsi(arg.data);
                    UI_Out.M_instance.Output(exception + "\r\n", Color.Red);
                }
            }
            else if (arg.eventType == LCF_EventTypeDef.LCF_EventType_Disconnect)
            {
                // Only reported here; m_bConnected is not changed by this event.
                UI_Out.M_instance.Output("设备断开连接\r\n", Color.Red);
            }
        }
        /// <summary>
        /// Returns true once capture has been started or waited on, not when an image exists.
        /// Images arrive later through the cache-threshold event and ExportData. If the device is
        /// not connected, it tries to reconnect and returns false, so the caller has to call again.
        /// </summary>
        public override bool CaptureImage(bool byHand = false)
        {
            try
            {
                bool isConnect = LCFDevice.LCF_IsConnect(g_handler);
                if (!isConnect)
                {
                    UI_Out.M_instance.OutputMsg("相机未连接", Color.Red);
                    ConnectDev();
                    return false;
                }
                if (byHand)
                {
                    if (this.m_TrigerMode == 0)
                    {
                        // Starts acquisition only in internal trigger mode. In other modes a
                        // manual call returns true without contacting the device.
                        ret = LCFDevice.LCF_StartCapture(g_handler);
                    }

                }
                else
                {
                    if (_TrigerMode == 1)
                    {
                        // WaitOne has no timeout, so this call blocks until other code sets
                        // SignalWait. The Reset afterwards makes the next call wait again.
                        SignalWait.WaitOne();
                        SignalWait.Reset();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                UI_Out.M_instance.Output("采集图像失败！！！", Color.Red);
                Log.SaveError(ex);
                return false;
            }
        }
        public void stopGrab()
        {
            // Uses the same pattern as CaptureImage: if the device is not connected, it attempts a
            // reconnect instead of stopping.
            bool isConnect = LCFDevice.LCF_IsConnect(g_handler);
            if (!isConnect)
            {
                UI_Out.M_instance.OutputMsg("相机未连接", Color.Red);
                ConnectDev();
            }
            else
                LCFDevice.LCF_StopCapture(g_handler);
        }

        /// <summary>
        /// Publishes a caller-supplied height image through the same sequence ExportData uses:
        /// BeforeImage, AffineImage, the wait handles, then the display callback.
        /// </summary>
        private void Disimage(HImageEX heightImage, HImageEX grayImage)
        {
            heightImage.Format = Format.UINT;
            BeforeImage = heightImage;
            m_Image = AffineImage(BeforeImage, m_ImgAdjust, m_ImgRotate);
            // Waiters are released only once m_Image holds the new image.
            eventWait.Set();
            camerWait.Set();
            camerfresh.Set();
            Multipleframe.Set();
            if (this.dispImgCallback != null)
            {
                dispImgCallback(m_Image, 0);
            }
        }
        /// <summary>
        /// Reads the whole contour cache once and turns it into a height image and an intensity
        /// image. A max_countour_count of 0 keeps every row.
        /// </summary>
        private void ExportData(uint max_countour_count = 0)
        {
            LCF_Result_t export_result;
            LCF_StatusTypeDef ret = LCFDevice.LCF_ExportCacheData(g_handler, out export_result);    ///获取轮廓数据
            if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
            {
                UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
            }
            else
            {
                if (max_countour_count != 0)
                {
                    // Example: a cap of 500 with 800 cached rows gives y_count 500. The copies
                    // below then take only the first 500 rows. A cap never raises the count.
                    export_result.y_count = export_result.y_count > max_countour_count ? max_countour_count : export_result.y_count;
                }
                float x_interval;
                ret = LCFDevice.LCF_GetFloatParameter(g_handler, "x_interval", out x_interval);                     ///获取x轴的间距

                // These are set before the data check below, so they change even when no image is
                // built.
                ShareObjects.width = (int)export_result.x_count;
                ShareObjects.height = (int)export_result.y_count;

                // If any count is zero or either pointer is null, nothing is built, the cache is
                // not cleared and capture keeps running.
                if (export_result.x_count != 0 && export_result.y_count != 0 && export_result.layer_number != 0 && export_result.height != IntPtr.Zero && export_result.intensity != IntPtr.Zero)    ///接收数据不为0且数据指针不为空
                {
                    // One entry per point. For example, x_count 2000 and y_count 1000 give
                    // 2,000,000 entries in each array.
                    int[] height = new int[export_result.x_count * export_result.y_count];
                    short[] intensity_pre = new short[export_result.x_count * export_result.y_count];
                    byte[] intensity = new byte[export_result.x_count * export_result.y_count];
                    Marshal.Copy(export_result.height, height, 0, (int)(export_result.x_count * export_result.y_count));                ///轮廓值
                    Marshal.Copy(export_result.intensity, intensity_pre, 0, (int)(export_result.x_count * export_result.y_count));             ///轮廓对应光强

                    for (int i = 0; i < export_result.x_count * export_result.y_count; i++)
                    {
                        // Integer division truncates toward zero: 12345 becomes 1234 and -15
                        // becomes -1.
                        height[i] = height[i] / 10;
                    }
                    for (int i = 0; i < export_result.x_count * export_result.y_count; i++)
                    {
                        // Stretches intensity to the 0–255 range using the device's min and max.
                        // Example: min 100, max 600 and a value of 350 give 250 * 255 / 500 = 127.
                        // When max equals min, the +1 keeps the divisor at 1, and a value equal to
                        // min maps to 0.
                        if (export_result.statisticInfo.maxIntensityValue - export_result.statisticInfo.minIntensityValue == 0)
                        {
                            intensity[i] = (byte)(((intensity_pre[i] - export_result.statisticInfo.minIntensityValue) * 255) / (export_result.statisticInfo.maxIntensityValue - export_result.statisticInfo.minIntensityValue + 1));
                        }
                        else
                        {
                            intensity[i] = (byte)(((intensity_pre[i] - export_result.statisticInfo.minIntensityValue) * 255) / (export_result.statisticInfo.maxIntensityValue - export_result.statisticInfo.minIntensityValue));
                        }
                    }

                    int ImgWidth = (int)(export_result.x_count);
                    int ImgHeight = (int)(export_result.y_count);

                    // Row-major layout: point (iRow, iColumn) sits at iRow * ImgWidth + iColumn.
                    // This matches the width and height passed to GenImage1.
                    float[] fDataHei = new float[ImgWidth * ImgHeight];
                    float[] fDataInt = new float[ImgWidth * ImgHeight];
                    for (int iRow = 0; iRow < ImgHeight; iRow++)
                    {
                        for (int iColumn = 0; iColumn < ImgWidth; iColumn++)
                        {
                            // A height equal to 888888 becomes float.MinValue; every other height
                            // is copied as a float.
                            if (height[iRow * ImgWidth + iColumn] != 888888)         ///batch = false           ///按行填充
                                fDataHei[iRow * ImgWidth + iColumn] = height[iRow * ImgWidth + iColumn];
                            else
                                fDataHei[iRow * ImgWidth + iColumn] = float.MinValue;
                        }
                    }

                    for (int iRow = 0; iRow < ImgHeight; iRow++)
                    {
                        for (int iColumn = 0; iColumn < ImgWidth; iColumn++)
                        {
                            if (intensity[iRow * ImgWidth + iColumn] != 888888)
                                fDataInt[iRow * ImgWidth + iColumn] = intensity[iRow * ImgWidth + iColumn];
                            else
                                fDataInt[iRow * ImgWidth + iColumn] = float.MinValue;
                        }
                    }

                    // Both float arrays stay pinned while GenImage1 copies them.
                    GCHandle handleHei = GCHandle.Alloc(fDataHei, GCHandleType.Pinned);
                    GCHandle handleInt = GCHandle.Alloc(fDataInt, GCHandleType.Pinned);
                    try
                    {
                        IntPtr ptrHei = handleHei.AddrOfPinnedObject();
                        IntPtr ptrInt = handleInt.AddrOfPinnedObject();


                        ((HImage)m_ImageH).GenImage1("real", (int)export_result.x_count, (int)export_result.y_count, ptrHei);

                        ((HImage)m_ImageI).GenImage1("real", (int)export_result.x_count, (int)export_result.y_count, ptrInt);
                    }
                    finally
                    {
                        // The pins are freed in finally, so they are released even when GenImage1
                        // throws.
                        handleHei.Free();
                        handleInt.Free();
                    }

                    // Format tags the images for the base class: UINT for height, GRAY for
                    // intensity.
                    m_ImageH.Format = Format.UINT;
                    m_ImageI.Format = Format.GRAY;
                    // Only the height image becomes BeforeImage and m_Image. The intensity image
                    // stays in m_ImageI.
                    BeforeImage = m_ImageH;
                    m_Image = AffineImage(BeforeImage, m_ImgAdjust, m_ImgRotate);
                    // Waiters are released only once m_Image holds the new image.
                    eventWait.Set();
                    camerWait.Set();
                    camerfresh.Set();
                    Multipleframe.Set();

                    // Capture stops after each exported batch. The next image needs a new start
                    // through CaptureImage.
                    stopGrab();
                    if (this.dispImgCallback != null)
                    {
                        dispImgCallback(m_Image, 0);
                    }


                    // The cache is cleared only after the display callback has returned. The
                    // encoder trigger count is cleared only if clearing the cache succeeded.
                    ret = LCFDevice.LCF_ClearCacheData(g_handler);                                  ///释放Cache缓存
                    if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                    {
                        UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
                    }
                    else
                    {
                        ret = LCFDevice.LCF_ClearEncoderTriggerCount(g_handler);                        ///清除编码器累计触发次数
                        if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                        {
                            UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置量高一次触发返回轮廓数(内触发和批量编码器触发有效)
        /// </summary>
        /// <param name="cache_countour_threshold">最大轮廓数</param>
        internal bool SetoutlineNum(int cache_countour_threshold)
        {
            // Needs a live connection. BatchLength changes only on success, and exceptions are
            // logged and return false.
            try
            {
                if (!LCFDevice.LCF_IsConnect(g_handler))
                {
                    UI_Out.M_instance.Output("请先连接设备\r\n", Color.Red);
                    return false;
                }
                LCF_StatusTypeDef ret = LCFDevice.LCF_SetIntParameter(g_handler, "cache_countour_threshold", cache_countour_threshold);                   ///设置缓存轮廓数
                if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                {
                    UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
                    return false;
                }
                this.BatchLength = cache_countour_threshold;
                return true;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
                return false;
            }
        }
        internal int Unit_Test_SetSampledCycle(int sampleCycle)
        {
            return 0;
        }
        internal int Unit_Test_SetTrigMode(int trigMode)
        {
            return 0;
        }

        #region Override Function

        /// <summary>
        /// The overrides in this region forward to CamerBase unchanged, except SetExposureTime,
        /// SetGain(string) and SetTriggerMode.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override void GetParam()
        {
            base.GetParam();
        }
        public override void LoadSetting(string filePath)
        {
            base.LoadSetting(filePath);
        }
        public override void SaveSetting(string filePath)
        {
            base.SaveSetting(filePath);
        }
        public override bool SetExposureTime(double dValue)
        {
            try
            {
                if (!LCFDevice.LCF_IsConnect(g_handler))
                {
                    UI_Out.M_instance.Output("请先连接设备\r\n", Color.Red);
                    return false;
                }
                // The cast truncates, so 1500.9 is sent as 1500. m_ExposeTime then stores the
                // truncated value.
                int value = (int)dValue;
                LCF_StatusTypeDef ret = LCFDevice.LCF_SetIntParameter(g_handler, "exposure_time", value);           ///设置曝光时间
                if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                {
                    UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
                    return false;
                }
                this.m_ExposeTime = value;
                return true;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
                return false;
            }

        }
        public override bool SetFramerate(double dValue)
        {
            return base.SetFramerate(dValue);
        }
        public override bool SetGain(double dValue)
        {
            return base.SetGain(dValue);
        }
        /// <summary>
        /// 设置量高相机的增益
        /// </summary>
        public bool SetGain(string dValue)
        {
            // Only "GAIN_1", "GAIN_2" and "GAIN_4" send a gain of 1, 2 or 4. Any other string
            // sends nothing, yet it is still stored in s_Gain and the method returns true.
            try
            {
                if (!LCFDevice.LCF_IsConnect(g_handler))
                {
                    UI_Out.M_instance.Output("请先连接设备\r\n", Color.Red);
                    return false;
                }
                if (dValue == "GAIN_1")
                {
                    LCF_StatusTypeDef ret = LCFDevice.LCF_SetIntParameter(g_handler, "gain", 1);          ///设置增益参数     GAIN_4——>增益为4；GAIN_2——>增益为2；GAIN_1——>增益为1
                    if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                    {
                        UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
                        return false;
                    }
                }
                if (dValue == "GAIN_2")
                {
                    LCF_StatusTypeDef ret = LCFDevice.LCF_SetIntParameter(g_handler, "gain", 2);          ///设置增益参数     GAIN_4——>增益为4；GAIN_2——>增益为2；GAIN_1——>增益为1
                    if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                    {
                        UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
                        return false;
                    }
                }
                if (dValue == "GAIN_4")
                {
                    LCF_StatusTypeDef ret = LCFDevice.LCF_SetIntParameter(g_handler, "gain", 4);          ///设置增益参数     GAIN_4——>增益为4；GAIN_2——>增益为2；GAIN_1——>增益为1
                    if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                    {
                        UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
                        return false;
                    }
                }
                this.s_Gain = dValue;
                return true;
            }
            catch (Exception)
            {
                // Exceptions are reported only with this generic message and are not logged.
                UI_Out.M_instance.Output("设置增益失败", Color.Red);
                return false;
            }
        }
        public override bool SetMirror(IMG_ADJUST adjust)
        {
            return base.SetMirror(adjust);
        }
        public override void SetParam()
        {
            base.SetParam();
        }
        public override bool SetRotote(IMG_Rotate rotate)
        {
            return base.SetRotote(rotate);
        }
        public override bool SetTimeout(Timeoutmodel mtimeout)
        {
            return base.SetTimeout(mtimeout);
        }
        public override void setTrigger()
        {
            base.setTrigger();
        }
        /// <summary>
        /// 设置量高触发模式
        /// </summary>
        public override bool SetTriggerMode(TRIGGER_MODE mode)
        {
            try
            {
                if (!LCFDevice.LCF_IsConnect(g_handler))
                {
                    UI_Out.M_instance.Output("请先连接设备\r\n", Color.Red);
                    return false;
                }
                // ret starts as Succeed. A mode missing from the switch therefore sends nothing,
                // returns true and leaves m_TrigerMode unchanged.
                LCF_StatusTypeDef ret = LCF_StatusTypeDef.LCF_Status_Succeed;
                switch (mode)
                {
                    case TRIGGER_MODE.内触发:
                        ret = LCFDevice.LCF_SetIntParameter(g_handler, "trigger_mode", 0);                             ///设置触发模式为内触发
                        // m_TrigerMode changes only when the device accepts the mode.
                        if (ret == LCF_StatusTypeDef.LCF_Status_Succeed) m_TrigerMode = 0;
                        break;
                    case TRIGGER_MODE.编码器:
                        ret = LCFDevice.LCF_SetIntParameter(g_handler, "trigger_mode", 1);                             ///设置触发模式为编码器触发
                        if (ret == LCF_StatusTypeDef.LCF_Status_Succeed) m_TrigerMode = 1;
                        break;
                    case TRIGGER_MODE.外触发:
                        // The device value 3 is stored as 2. The callback treats 1 and 2 alike
                        // when exporting.
                        ret = LCFDevice.LCF_SetIntParameter(g_handler, "trigger_mode", 3);                             ///设置触发模式为编码器+端口双重触发
                        if (ret == LCF_StatusTypeDef.LCF_Status_Succeed) m_TrigerMode = 2;
                        break;
                }
                if (ret != LCF_StatusTypeDef.LCF_Status_Succeed)
                {
                    UI_Out.M_instance.Output("失败! 错误码:" + ret.ToString(), Color.Red);
                    return false;
                }
                return true;
            }
            catch
            {
                // Any exception returns false without a log entry or message.
                return false;
            }
        }
        public override bool StartGrabbing(bool byHand = false)
        {
            return base.StartGrabbing(byHand);
        }
        public override bool StopGrabbing(bool byHand = false)
        {
            return base.StopGrabbing(byHand);
        }
        public override string ToString()
        {
            return base.ToString();
        }

        #endregion

        [OnDeserializing]
        internal void OnDeSerializingMethod(StreamingContext context)
        {
        }
        [OnDeserialized]
        internal void OnDeSerializedMethod(StreamingContext context)
        {

            // Runs after deserialization with the deserialized m_SerialNo. Non-serialized fields
            // such as ret and lcf_result keep their default values.
            this.FindCBySN(m_SerialNo);
        }
        internal void FindCBySN(string serialNumber)
        {
        }
    }
}
