/*
 * Connects to a line-scan profile camera through one static CameraManager shared by every
 * instance, sends acquisition settings to it, and turns its output into HALCON height and
 * intensity images. SearchCameras and FindCBySN choose the device id kept in the static _cameraID.
 * ConnectDev initializes that id, loads the recipe, picks line or batch callbacks, writes the
 * settings, and registers Disimage and Saction as the manager's handlers. Images arrive either
 * through Disimage, or, when lineCallback is set, through StopGrabbing building them from the
 * profiles Saction stored. Both paths apply mirror and rotation with AffineImage, call
 * dispImgCallback and set the four wait handles so waiting callers resume.
 */
using Communication.Lib.TCP;
using HalconDotNet;
using Garretor.VisionCore;
using Newtonsoft.Json;
using QT.VisionWindow;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Security.AccessControl;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Tool;
using ThridLibray;
using Thread = System.Threading.Thread;
using Timer = System.Timers.Timer;
using FocalSpec.FsApiNet;
using FocalSpec.FsApiNet.Model;

namespace ZenviNo
{
    /// <summary>
    /// Instance fields are the persisted sensor settings; the static camera and _cameraID are not
    /// part of an instance's serialized state, so every instance shares one connection and one
    /// selected id.
    /// </summary>
    [Serializable]
    public class Focalspecvision : CamerBase
    {

        public override string m_UniqueName { get => base.m_UniqueName; set => base.m_UniqueName = value; }

        public override string m_CamName { get => base.m_CamName; set => base.m_CamName = value; }

        /// <summary>
        /// One manager for the whole process; ConnectDev, DisConnectDev, CaptureImage and the
        /// search methods all act on it.
        /// </summary>
        internal static CameraManager camera = new CameraManager();

        /// <summary>
        /// Overwritten by SearchCameras and FindCBySN, and read by every device call in this class.
        /// </summary>
        internal static string _cameraID = "192.168.0.10";

        /// <summary>
        /// These settings, with the ones down to currentRefractiveIndex and AverageZ, are what
        /// ConnectDev hands to PassParameterToCamera on each connect.
        /// </summary>
        internal float currentPulseWidth =  60;

        internal int PulseDivider  =  1;

        internal int currentFIR = 16;

        internal int currentPeakDection = 16;

        internal int currentThreshold = 17;

        internal int currentAverageIntensityFilter = 16;
       
        internal int currentXFilter = 3;

        internal int currentFreq = 3000;

        internal float currentRefractiveIndex = 1;

        internal bool iSThickness = false;

        /// <summary>
        /// Read inside PassParameterToCamera at the frequency step rather than passed in as a
        /// parameter.
        /// </summary>
        internal bool isExternalPulsingEnabled = false;

        internal bool isshowtimeEnabled = false;

        // The path to the Recipe to use
        internal string recipePath = Configuration.Systempath + "\\Config\\Project\\Camer\\Focalspec.json";

        /// <summary>
        /// True selects per-line callbacks on connect and makes StopGrabbing assemble images from
        /// the stored profiles; false selects batch callbacks of BatchLength.
        /// </summary>
        internal  bool lineCallback = false;

        /// <summary>
        /// ConnectDev sends this field, not iSThickness, as the thickness mode.
        /// </summary>
        internal  bool isThickness = false;

        internal int BatchLength = 1000;

        /// <summary>
        /// Manual capture starts grabbing only when this is 0.
        /// </summary>
        internal int  TRIGMODE = 0;

        internal double AverageZ = 20;

        internal LayerSelection layer = LayerSelection.Top;

        /// <summary>
        /// NonSerialized, so after deserialization it is not restored by the formatter; Saction and
        /// the end of StopGrabbing recreate it when null.
        /// </summary>
        [NonSerialized]
        private List<Profile> tempprofiles = new List<Profile>();
        /// <summary>
        /// Cleared when a manual capture starts and set when StopGrabbing runs.
        /// </summary>
        private bool Lineback = false;
        #region "构造"

        public Focalspecvision(DeviceType _DeviceType) : base(_DeviceType)
        {

        }

        #endregion
        #region "搜索"
        /// <summary>
        /// Opens the manager and builds one CamInfo per reported id, with every name field set to
        /// the id prefixed by "LMI_" and the raw id kept as the manufacturer.
        /// </summary>
        public static void SearchCameras(out List<CamInfo> m_CamInfoList)
        {
            m_CamInfoList = new List<CamInfo>();
            try
            {
                
                //简单遍历出可用相机
                camera.Open();
                // A null id list leaves the returned list empty.
                if (camera.cameraIds != null)
                {
                    foreach (string deviceId in camera.cameraIds)
                    {
                        CamInfo camInfo = new CamInfo();
                        camInfo.m_CamName = "LMI_" + deviceId;
                        camInfo.m_SerialNO = "LMI_" + deviceId;
                        camInfo.m_UniqueName = "LMI_" + deviceId;
                        camInfo.m_MaskName = "LMI_" + deviceId;
                        camInfo.m_Manufacturer = deviceId;

                        // Each id in turn overwrites the selection, so the last listed id stays
                        // selected: ids A then B leave _cameraID as B.
                        _cameraID = deviceId;


                        if (camInfo.m_MaskName.Contains("LMI_"))
                            //添加到list
                            m_CamInfoList.Add(camInfo);
                    }
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the list keeps whatever entries were added before the
                // failure.
                Log.SaveError(ex);
            }

        }
        #endregion

        #region "初始化相机"
        /// <summary>
        /// A method to pass parameters to the camera
        /// </summary>
        /// <param name="cameraID"></param>
        /// <param name="pulseWidth"></param>
        /// <param name="fir"></param>
        /// <param name="peakdection"></param>
        /// <param name="threshold"></param>
        /// <param name="averageInt"></param>
        /// <param name="xFilter"></param>
        /// <param name="freq"></param>
        /// <param name="refractiveIndx"></param>
        /// <param name="iSThickness"></param>
        /// <returns></returns>
        internal CameraStatusCode PassParameterToCamera(string cameraID, float pulseWidth, int fir, int peakdection, int threshold, int averageInt, int xFilter, int freq, float refractiveIndx, bool iSThickness, int PulseDivider, double averageZ)
        {
            // The settings are sent in a fixed order and the first non-OK status is returned at
            // once, so later settings are skipped: if SetThreshold fails, the intensity, X filter,
            // frequency and remaining values are not sent.
            CameraStatusCode result = CameraStatusCode.OK;
            // Sets the pulse width
            result = camera.SetExposureTime(cameraID, pulseWidth);
            if (result != CameraStatusCode.OK) return result;

            // Sets the FIR length
            result = camera.SetFIRLength(cameraID, fir);
            if (result != CameraStatusCode.OK) return result;

            // Sets the peak detection length
            result = camera.SetPeakDectionLength(cameraID, peakdection);
            if (result != CameraStatusCode.OK) return result;

            // Sets the threshold
            result = camera.SetThreshold(cameraID, threshold);
            if (result != CameraStatusCode.OK) return result;

            // Sets the average intensity filter
            result = camera.SetIntensityFilter(cameraID, averageInt);
            if (result != CameraStatusCode.OK) return result;

            // Sets the dot X filter
            result = camera.SetXFilter(cameraID, xFilter);
            if (result != CameraStatusCode.OK) return result;

            // Sets the frequency
            result = camera.SetFreq(cameraID, freq, isExternalPulsingEnabled);
            if (result != CameraStatusCode.OK) return result;

            // Sets the refractive index
            result = camera.SetRefractiveIndex(cameraID, refractiveIndx);
            if (result != CameraStatusCode.OK) return result;

            // Sets the thickness mode
            result = camera.SetThicknessMode(cameraID, iSThickness);
            if (result != CameraStatusCode.OK) return result;

            // Sets we want pulseDivider 
            result = camera.SetPulseDivider(cameraID, PulseDivider);
            if (result != CameraStatusCode.OK) return result;



            // Sets the average Z
            result = camera.SetAverageZ(cameraID, averageZ);
            if (result != CameraStatusCode.OK) return result;

            // Reaching here means all eleven calls returned OK.
            return result;
        }
        #endregion
        #region "采集图像"
        /// <summary>
        /// Returns true once a manual grab is started or a trigger signal is received, not when an
        /// image is ready; images are delivered later through Disimage or StopGrabbing.
        /// </summary>
        public override bool CaptureImage(bool byHand)
        {
           
            try
            {
                // When not connected, a reconnect is attempted but the call still returns false,
                // so the caller must capture again.
                if (camera.cameraIds == null)
                {
                    UI_Out.M_instance.OutputMsg("相机未连接", Color.Red);
                    ConnectDev();
                    return false;
                }
                if (!camera.ConnectionStatus)
                {
                    UI_Out.M_instance.OutputMsg("相机未连接", Color.Red);
                    ConnectDev();
                    return false;
                }
                // A manual call with TRIGMODE other than 0 does nothing and still returns true.
                if (byHand)
                {
                    if (TRIGMODE == 0)
                    {
                        // Emptying the manager's profile list first makes the new grab start with
                        // no profiles left from the last one.
                        camera.profileList.Clear();
                        Lineback = false;
                        camera.StartGrabbing(100, _cameraID);

                    }

                }
                else
                {
                    if (_TrigerMode == 1)
                    {
                        // Blocks until another part of the program signals, then resets the event
                        // so the next capture waits for a fresh signal rather than passing
                        // straight through.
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
        #endregion

        #region "连接设备"
        public override void ConnectDev()
        {
            try
            {

                // Stops any running grab before initializing again.
                DisConnectDev();//连接设备失败时。尝试关闭设备

                // Handlers below are registered whether or not initialization succeeds.
                if (camera.InitializeCamera(_cameraID) == CameraStatusCode.OK)
                {
                    // Loads the Recipe into the camera
                    // 无法加载配方，就使用界面设置的参数，不影响相机使用
                    try
                    {
                        // A null path falls back to the default project config location.
                        if (recipePath == null) recipePath = Configuration.Systempath + "\\Config\\Project\\Camer\\Focalspec.json";
                        camera.LoadRecipe(_cameraID, recipePath);
                    }
                    catch (Exception)
                    {




                    }


                    // Sets the top layer callback mode, per line or per batch
                    if (lineCallback)
                    {
                        camera.SetLineCallBackMode(LayerSelection.Top, _cameraID);
                    }
                    else
                    {
                        camera.SetBatchCallBackMode(LayerSelection.Top, _cameraID, BatchLength);
                    }



                    // Runs after the recipe and callback mode are set, so these field values are
                    // the last ones written on each connect.
                    PassParameterToCamera(_cameraID, currentPulseWidth, currentFIR, currentPeakDection, currentThreshold, currentAverageIntensityFilter, currentXFilter, currentFreq, currentRefractiveIndex, isThickness, PulseDivider, AverageZ);


                    m_bConnected = true;
                }
                else
                {

                    m_bConnected = false;
                }

                ////参数配置
                CameraManager.Imshow = Disimage;
                CameraManager.Saction = Saction;
            }
            catch (Exception ex)
            {
                m_bConnected = false;


                UI_MessageBox.Instance.MessageBoxShow($"打开相机失败！", TipType.Warn);

                Log.SaveError(ex);
            }

        }
        #endregion
        #region "断开设备"
        /// <summary>
        /// A nonzero status from the manager returns early and leaves m_bConnected as it was.
        /// </summary>
        public override void DisConnectDev()
        {
            try
            {
              
                int nRet = camera.StopGrabbing(100, _cameraID);
                if (nRet != 0)
                {
                    return;
                }
                //关闭设备 
                m_bConnected = false;


            }
            catch (Exception ex)
            {
                UI_MessageBox.Instance.MessageBoxShow($"关闭相机失败！", TipType.Warn);
                Log.SaveError(ex);
            }


        }
        #endregion


        /// <summary>
        /// Keeps the reference it is given, not a copy, so StopGrabbing reads whatever that list
        /// holds at the time it runs.
        /// </summary>
        private void  Saction(List<Profile> profiles)
        {
            if (tempprofiles == null) tempprofiles = new List<Profile>();
             tempprofiles = profiles;

        }
        /// <summary>
        /// Stamps the instance scale and Z_Map format on the height image, keeps it unadjusted in
        /// BeforeImage, and stores mirrored or rotated copies of both images in m_Image and
        /// m_Imagegray.
        /// </summary>
        private void Disimage(HImageEX heightImage , HImageEX grayImage)
        {
            heightImage.ScaleX = ScaleX;
            heightImage.ScaleY = ScaleY;
            heightImage.ScaleZ = ScaleZ;

            heightImage.Format = Format.Z_Map;
            BeforeImage = heightImage;
            m_Image = AffineImage(BeforeImage, m_ImgAdjust, m_ImgRotate);
           
            HImage gray = grayImage;
          

            m_Imagegray = AffineImage(gray, m_ImgAdjust, m_ImgRotate);
            // Here the display callback runs before the wait handles are set; StopGrabbing sets
            // them first.
            if (dispImgCallback != null)
            {
                dispImgCallback(m_Image, 0);
            }

            eventWait.Set();
            camerWait.Set();
            camerfresh.Set();
            Multipleframe.Set();
        }

        internal int Unit_Test_SetSampledCycle(int sampleCycle)
        {

            // NOTE NOT IMPLEMENTED

            return 0;
        }

        internal int Unit_Test_SetTrigMode( int trigMode)
        {

            // NOTE NOT IMPLEMENTED
            return 0;

        }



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

        /// <summary>
        /// Like the neighbouring overrides, this forwards to CamerBase unchanged; the sensor
        /// settings in this class reach the device only through PassParameterToCamera.
        /// </summary>
        public override bool SetExposureTime(double dValue)
        {
            return base.SetExposureTime(dValue);
        }

        public override bool SetFramerate(double dValue)
        {
            return base.SetFramerate(dValue);
        }

        public override bool SetGain(double dValue)
        {
            return base.SetGain(dValue);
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

        public override bool SetTriggerMode(TRIGGER_MODE mode)
        {
            return base.SetTriggerMode(mode);
        }

        public override bool StartGrabbing(bool byHand)
        {
            return base.StartGrabbing(byHand);
        }

        /// <summary>
        /// Does not stop the device; in line-callback mode it turns the stored profiles into
        /// images, one profile per image row.
        /// </summary>
        public override bool StopGrabbing(bool byHand)
        {
            try
            {
              
                Lineback = true;
                if (Lineback && lineCallback)
                {
                    // With no profiles the waiters are still released so nothing blocks forever,
                    // and false tells the caller no image was built.
                    if(tempprofiles.Count == 0)
                    {
                        eventWait.Set();
                        camerWait.Set();
                        camerfresh.Set();
                        Multipleframe.Set();
                        return false;
                    }    
                    // The width comes from the first profile, so every stored profile must have at
                    // least that many points.
                    int width = tempprofiles[0].LineLength;


                    int height = tempprofiles.Count;
                    // Row-major layout at i * width + j: with 2048 points per line and 1000 lines,
                    // point 5 of profile 3 sits at 3 * 2048 + 5 = 6149 in a 2,048,000-element
                    // array.
                    float[] heights = new float[width*height];
                    byte[] intensities = new byte[width * height];
                    for (int i = 0; i < height; i++)
                    {
                        for (int j = 0; j < width; j++)
                        {
                            // Values equal to 9999999.0 become float.MinValue; any other value is
                            // divided by 1000, so 12345 becomes 12.345.
                            if (tempprofiles[i].ZValues[j] != 9999999.0)
                                heights[i * width + j] = tempprofiles[i].ZValues[j] / 1000.0f; //注意不能在软件中调整精度！   因为实际精度是0.02
                            else
                                heights[i * width + j] = float.MinValue;

                            // Values equal to 9999999 become 0; others are cast to byte, so they
                            // must lie in 0 to 255 to keep their meaning.
                            if (tempprofiles[i].IntensityValues[j] != 9999999)
                                intensities[i * width + j] = (byte)tempprofiles[i].IntensityValues[j];
                            else
                                intensities[i * width + j] = 0;
                        }
                    }
                    // Pinning keeps the garbage collector from moving the arrays while HALCON
                    // reads their addresses; GenImage1 copies the pixel data, so the handles can
                    // be freed in the finally block.
                    GCHandle heightHandle = GCHandle.Alloc(heights, GCHandleType.Pinned);
                    GCHandle intensityHandle = GCHandle.Alloc(intensities, GCHandleType.Pinned);
                    try
                    {
                        IntPtr heightPointer = heightHandle.AddrOfPinnedObject();
                        IntPtr intensityPointer = intensityHandle.AddrOfPinnedObject();
                        // Rebuilds the existing BeforeImage object in place as a real-valued
                        // image.
                        BeforeImage.GenImage1("real", width, height, heightPointer);
                        m_Image = AffineImage(BeforeImage, m_ImgAdjust, m_ImgRotate);

                        HImage intensityImage = new HImage();
                        intensityImage.GenImage1("byte", width, height, intensityPointer);
                        m_Imagegray = AffineImage(intensityImage, m_ImgAdjust, m_ImgRotate);
                      
                        eventWait.Set();
                        camerWait.Set();
                        camerfresh.Set();
                        Multipleframe.Set();
                        if (dispImgCallback != null)
                        {
                            dispImgCallback(m_Image, 0);
                        }
                        // Since Saction stored the manager's list reference, Clear empties that
                        // same list object, so the next capture starts from an empty list.
                        if (tempprofiles == null) tempprofiles = new List<Profile>();
                        else tempprofiles.Clear();


                    }
                    finally
                    {
                        heightHandle.Free();
                        intensityHandle.Free();
                    }

                }

                return true;
            }
            catch (Exception ex)
            {
                UI_MessageBox.Instance.MessageBoxShow($"关闭相机失败！", TipType.Warn);
                Log.SaveError(ex);
                return false;
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
        /// <summary>
        /// Runs before the fields are restored; the static manager is created if missing and
        /// LayersToExport is raised from 0 to 1.
        /// </summary>
        [OnDeserializing]
        internal void OnDeSerializingMethod(StreamingContext context)
        {
            if (camera == null) camera = new CameraManager();


            if (camera.LayersToExport == 0)
            {
                camera.LayersToExport = 1;
            }

        }
        /// <summary>
        /// Runs after m_SerialNo is restored and uses it to select the matching device id.
        /// </summary>
        [OnDeserialized]
        internal void OnDeSerializedMethod(StreamingContext context)
        {

            FindCBySN(m_SerialNo);

        }
        /// <summary>
        /// Opens the manager if it has no device object yet, then matches each id with the "LMI_"
        /// prefix against the serial: serial "LMI_X" selects id "X". With no match _cameraID keeps
        /// its value.
        /// </summary>
        internal void FindCBySN(string serialNumber)
        {
            if (camera._camera == null) camera.Open();
            //简单遍历出可用相机
            if (camera.cameraIds != null)
                foreach (string deviceId in camera.cameraIds)
                   if ("LMI_"+deviceId == serialNumber)  _cameraID = deviceId;
        }
    } 
}
