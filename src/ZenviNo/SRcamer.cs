/*
 * Drives a camera that produces paired height and gray images through SsznCam and the SR7LinkFunc
 * native calls, as a serializable CamerBase subclass. ConnectDev runs init, connect and start in
 * order and registers Disimage as the static SsznCam.Imshow callback. CaptureImage either fires a
 * software trigger or blocks on SignalWait for a hardware trigger, and frames come back through
 * Disimage, which stores both images, forwards one to dispImgCallback and releases four wait
 * handles. ThreeDShow pins height data and hands it to a native 3D viewer. The settings and
 * grabbing overrides defer to CamerBase unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Garretor;
using Microsoft.Extensions.Logging;
namespace ZenviNo
{
    /// <summary>
    /// Binary-serialized with its settings; fields marked NonSerialized are skipped, and their
    /// initializers do not run on deserialization, which is why OnDeSerializingMethod rebuilds
    /// m_Cam.
    /// </summary>
    [Serializable]
    public class SRcamer : CamerBase
    {
        [NonSerialized]
        internal SsznCam m_Cam = new SsznCam();
        /// <summary>
        /// Saved with the object so a stored configuration keeps its target; ConnectDev passes it
        /// to m_Cam.connect.
        /// </summary>
        internal string Deviceip = "192.168.0.10";
        internal int samnum = 400;
        /// <summary>
        /// When 0, a manual capture sends one software trigger; any other value makes a manual
        /// capture return true without triggering.
        /// </summary>
        internal int TRIGMODE = 0;
        [NonSerialized]//不序列化的参数一定要赋给默认值，否则默认为null
        int[] HeightData = new int[48000000];
        private PointCloudHead mPcHead;
        const double cam_z_pitch = 0.00001;
        public SRcamer(DeviceType _DeviceType) : base(_DeviceType)
        {
        }
        public override string m_UniqueName
        {
            get { return base.m_UniqueName; }
            set { base.m_UniqueName = value; }
        }
        public override string m_CamName
        {
            get { return base.m_CamName; }
            set { base.m_CamName = value; }
        }
        /// <summary>
        /// 搜索相机
        /// </summary>
        public static void SearchCameras(out List<CamInfo> m_CamInfoList)
        {
            // Created before the try block, so a failure in the native version query leaves the
            // caller an empty list rather than an unassigned one.
            m_CamInfoList = new List<CamInfo>();
            try
            {
                IntPtr ptr = SR7LinkFunc.SR7IF_GetVersion();
                string version = Marshal.PtrToStringAnsi(ptr);
                // Builds four fixed entries, SR_1 to SR_4, whose other names drop the underscore;
                // every entry reports the native library version string as its manufacturer.
                for (int i = 1; i < 5; i++)
                {
                    CamInfo info = new CamInfo();
                    info.m_CamName = "SR_" + i.ToString();
                    info.m_SerialNO = "SR" + i.ToString();
                    info.m_UniqueName = "SR" + i.ToString();
                    info.m_MaskName = "SR" + i.ToString();
                    info.m_Manufacturer = version;
                    if (info.m_MaskName.Contains("SR"))
                        m_CamInfoList.Add(info);
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }
        /// <summary>
        /// 采集图像
        /// </summary>
        public override bool CaptureImage(bool byHand)
        {
            try
            {
                if (m_Cam == null)
                {
                    // Only En and Cn produce a message; any other language value shows nothing,
                    // but the reconnect below still runs.
                    switch (Machine.language)
                    {
                        case Language.En:
                            UI_Out.M_instance.OutputMsg("No camera", System.Drawing.Color.Red);
                            break;
                        case Language.Cn:
                            UI_Out.M_instance.OutputMsg("相机未连接", System.Drawing.Color.Red);
                            break;
                    }
                    // The reconnect does not retry the capture: this call still returns false, so
                    // the caller must capture again.
                    ConnectDev();
                    return false;
                }
                if (byHand)
                {
                    if (TRIGMODE == 0)
                    {
                        // A nonzero return from the trigger counts as failure; the frame itself
                        // arrives later through Disimage rather than from this call.
                        int result = m_Cam.softTrigOne();
                        if (result != 0)
                        {
                            switch (Machine.language)
                            {
                                case Language.En:
                                    UI_Out.M_instance.Output("Fail to grab image！！！", Color.Red);
                                    break;
                                case Language.Cn:
                                    UI_Out.M_instance.Output("采集图像失败！！！", Color.Red);
                                    break;
                            }
                            return false;
                        }
                    }   
                }
                else
                {
                    // Automatic captures check the base class's _TrigerMode, not TRIGMODE; in any
                    // other mode the method returns true at once without waiting.
                    if (_TrigerMode == (int)TRIGGER_MODE.硬触发)
                    {
                        // Hardware trigger: block until SignalWait is set elsewhere, then reset it
                        // so the next capture waits again.
                        SignalWait.WaitOne();
                        SignalWait.Reset();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from triggering or waiting is reported with the same message as a
                // failed trigger and turns into false.
                switch (Machine.language)
                {
                    case Language.En:
                        UI_Out.M_instance.Output("Fail to grab image！！！", Color.Red);
                        break;
                    case Language.Cn:
                        UI_Out.M_instance.Output("采集图像失败！！！", Color.Red);
                        break;
                }
                Log.SaveError(ex);
                return false;
            }
        }
        /// <summary>
        /// 连接设备
        /// </summary>
        public override void ConnectDev()
        {
            try
            {
                // Releases any earlier session first, so calling ConnectDev on a connected camera
                // restarts it instead of opening a second one.
                DisConnectDev();
                int deviceNumber = 0;
                int ret;
                ret = m_Cam.init(deviceNumber);
                if (ret != 0)
                {
                    // Init failure returns silently and leaves m_bConnected as DisConnectDev left
                    // it.
                    return;
                }
                int currentId = 0;
                ret = m_Cam.connect(Deviceip, currentId);
                if (ret != 0)
                {
                    // Connect failure undoes init so the next ConnectDev starts from a clean
                    // state.
                    m_Cam.uninit();
                    return;
                }
                // Imshow is static, so this assignment replaces any earlier delegate; with several
                // SRcamer instances only the most recently connected one receives frames.
                SsznCam.Imshow = new Action<HImageEX, HImageEX>(Disimage);
                ret = m_Cam.start();
                if (ret != 0)
                {
                    UI_MessageBox.Instance.MessageBoxShow("启动相机失败！", TipType.Warn);
                }
                // Set even when start reported an error after the warning, so DisConnectDev will
                // still run stop, disconnect and uninit for this session.
                m_bConnected = true;
            }
            catch (Exception ex)
            {
                m_bConnected = false;
                UI_MessageBox.Instance.MessageBoxShow("打开相机失败！", TipType.Warn);
                Log.SaveError(ex);
            }
        }
        /// <summary>
        /// 释放设备
        /// </summary>
        public override void DisConnectDev()
        {
            try
            {
                // Does nothing when not connected, which makes the call at the top of ConnectDev
                // harmless on a fresh instance.
                if (m_bConnected)
                {
                    int stopResult = m_Cam.stop();
                    int disconnectResult = m_Cam.disconnect();
                    int uninitResult = m_Cam.uninit();
                    // The flag clears only when stopResult plus disconnectResult equals zero, for
                    // example 0 and 0; uninitResult takes no part, and otherwise the camera stays
                    // marked as connected.
                    if (stopResult + disconnectResult == 0)
                        this.m_bConnected = false;
                }
            }
            catch (Exception ex)
            {
                UI_MessageBox.Instance.MessageBoxShow("关闭相机失败！", TipType.Warn);
                Log.SaveError(ex);
            }
        }
        /// <summary>
        /// 显示图像
        /// </summary>
        /// <param name="heightImage"></param>
        /// <param name="grayImage"></param>
        void Disimage(HImageEX heightImage, HImageEX grayImage)
        {
            // Both images are stored before any wait handle is set, so a thread released below
            // sees the new frame.
            m_Image = heightImage;
            m_Imagegray = grayImage;
            // Display type 0 shows the height image; any other value shows the gray image, while
            // both stay stored either way.
            if (m_Cam.mCurDispType == 0)
            {
                dispImgCallback?.Invoke(m_Image, 0);
            }
            else
            {
                dispImgCallback?.Invoke(m_Imagegray, 0);
            }
            // Each handle wakes a different kind of waiter elsewhere; all four are set on every
            // frame whether or not a callback is attached.
            eventWait.Set();
            camerWait.Set();
            camerfresh.Set();
            Multipleframe.Set();
        }
        /// <summary>
        /// 3D图像展示
        /// </summary>
        public void ThreeDShow(int[] heightData)
        {
            // Y and Z pitch stay at 1.0 in the live branch; only X pitch is read from the device
            // there.
            int prfIndex = 1;
            double xPitch = 1.0;
            double yPitch = 1.0;
            double zPitch = 1.0;
            double NullVal = 100000000000000.0;//NO_MEASURE_2G;
            double ClipVal = -100000000000000.0;//NO_MEASURE_N2G;
            // Live data in m_Cam.HeightData[0] takes priority; the heightData argument is shown
            // only when no live frame exists.
            if (m_Cam.HeightData[0] == null && heightData == null)
            {
                UI_Out.M_instance.Output("数据不能为空", Color.Red);
            }
            else if (m_Cam.HeightData[0] != null)
            {
                // Read outside the try block, so a failure here escapes ThreeDShow instead of
                // being logged.
                m_Cam.getParam(0, prfIndex, 12290, out xPitch);
                try
                {
                    int yNumDistComp = 0;
                    int NumXDist = 0;
                    m_Cam.getParam(0, prfIndex, 12289, out yNumDistComp);
                    m_Cam.getParam(0, prfIndex, 10, out NumXDist);

                    // 将实时数据指针传入
                    using (var pin = new PinnedObject(m_Cam.HeightData[0]))
                    {
                        SR7LinkFunc.SR_3D_EXE_Show(pin.Pointer, xPitch, yPitch, NumXDist, yNumDistComp, zPitch, NullVal, ClipVal);
                    }
                }
                catch (Exception ex)
                {
                    Log.SaveError(ex);
                }
            }
            else if(heightData != null)
            {
                // Intervals at or below 0.0001 are treated as unset and the pitch stays 1.0; for
                // example an _xInterval of 0.02 gives an X pitch of 0.02, while 0.00005 keeps 1.0.
                if (mPcHead._xInterval > 0.0001)
                {
                    xPitch = mPcHead._xInterval;//输出注册过的X方向间隔的高度图像
                }
                if (mPcHead._yInterval > 0.0001)
                {
                    yPitch = mPcHead._yInterval;//Y方向间隔的高度图像
                }
                // The fallback always describes a fixed 205 by 1400 grid, so heightData must hold
                // at least 287,000 values for the native reader.
                int xnum = 205;
                int ynum = 1400;
                try
                {
                    using (var pin = new PinnedObject(heightData))
                    {
                        SR7LinkFunc.SR_3D_EXE_Show(pin.Pointer, xPitch, yPitch, xnum, ynum, zPitch, NullVal, ClipVal);
                    }
                }
                catch (Exception ex)
                {
                    Log.SaveError(ex);
                }
            }
        }
        /// <summary>
        /// 设置采样周期
        /// </summary>
        /// <param name="sampleCycle"></param>
        /// <returns></returns>
        internal int Unit_Test_SetSampledCycle(int sampleCycle)
        {
            // The setParam result is discarded, so the caller receives 0 in every case; the same
            // holds for Unit_Test_SetTrigMode.
            m_Cam.setParam(0, 1, 2, sampleCycle);
            return 0;
        }
        internal int Unit_Test_SetTrigMode(int trigMode)
        {
            m_Cam.setParam(0, 1, 1, trigMode);
            return 0;
        }
        /// <summary>
        /// 判断是否等于
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality and hashing both defer to the base class, keeping them consistent with each
            // other.
            return base.Equals(obj);
        }
        /// <summary>
        /// hascode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// 读取相机参数
        /// </summary>
        public override void GetParam()
        {
            base.GetParam();
        }
        /// <summary>
        /// 读取本地文件中保存的参数值
        /// </summary>
        /// <param name="filePath"></param>
        public override void LoadSetting(string filePath)
        {
            base.LoadSetting(filePath);
        }
        /// <summary>
        /// 将参数保存到本地文件中
        /// </summary>
        /// <param name="filePath"></param>
        public override void SaveSetting(string filePath)
        {
            base.SaveSetting(filePath);
        }
        /// <summary>
        /// 设置曝光值
        /// </summary>
        /// <param name="dValue"></param>
        /// <returns></returns>
        public override bool SetExposureTime(double dValue)
        {
            return base.SetExposureTime(dValue);
        }
        /// <summary>
        /// 设置帧率
        /// </summary>
        /// <param name="dValue"></param>
        /// <returns></returns>
        public override bool SetFramerate(double dValue)
        {
            return base.SetFramerate(dValue);
        }
        /// <summary>
        /// 设置增益
        /// </summary>
        /// <param name="dValue"></param>
        /// <returns></returns>
        public override bool SetGain(double dValue)
        {
            return base.SetGain(dValue);
        }
        /// <summary>
        /// 设置镜像
        /// </summary>
        /// <param name="adjust"></param>
        /// <returns></returns>
        public override bool SetMirror(IMG_ADJUST adjust)
        {
            return base.SetMirror(adjust);
        }
        /// <summary>
        /// 设置参数
        /// </summary>
        public override void SetParam()
        {
            base.SetParam();
        }
        /// <summary>
        /// 旋转
        /// </summary>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public override bool SetRotote(IMG_Rotate rotate)
        {
            return base.SetRotote(rotate);
        }
        /// <summary>
        /// 超时设置
        /// </summary>
        /// <param name="mtimeout"></param>
        /// <returns></returns>
        public override bool SetTimeout(Timeoutmodel mtimeout)
        {
            return base.SetTimeout(mtimeout);
        }
        /// <summary>
        /// 设置触发器
        /// </summary>
        public override void setTrigger()
        {
            base.setTrigger();
        }
        /// <summary>
        /// 设置触发模式
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool SetTriggerMode(TRIGGER_MODE mode)
        {
            return base.SetTriggerMode(mode);
        }
        /// <summary>
        /// 开始拍照
        /// </summary>
        /// <returns></returns>
        public override bool StartGrabbing(bool byHand)
        {
            return base.StartGrabbing(byHand);
        }
        /// <summary>
        /// 停止拍照
        /// </summary>
        /// <returns></returns>
        public override bool StopGrabbing(bool byHand)
        {
            return base.StopGrabbing(byHand);
        }
        /// <summary>
        /// 输出
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return base.ToString();
        }
        /// <summary>
        /// 反序列化前处理
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        internal void OnDeSerializingMethod(StreamingContext context)
        {
            // Runs before any field is restored; without it m_Cam would be null after loading,
            // because its initializer is skipped.
            m_Cam = new SsznCam();
        }
        /// <summary>
        /// 反序列化后处理
        /// </summary>
        /// <param name="context"></param>
        [OnDeserialized]
        internal void OnDeSerializedMethod(StreamingContext context)
        {
            // Runs after all fields are restored, so m_SerialNo holds the saved value here.
            FindCBySN(m_SerialNo);
        }
        /// <summary>
        /// 按照SN查找其他项
        /// </summary>
        /// <param name="serialNumber"></param>
        internal void FindCBySN(string serialNumber)
        {

        }
    }
}
