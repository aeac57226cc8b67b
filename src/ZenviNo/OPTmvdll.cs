/*
 * Wraps one camera reached through the SciCam SDK as a CamerBase device and turns each delivered
 * frame into a HALCON image. Discovery (SearchCameras, FindCBySN) fills or selects a
 * SCI_DEVICE_INFO. ConnectDev then creates and opens the device from it, pushes the stored
 * trigger, exposure and gain settings, registers GrabPayloadData as the payload callback and
 * starts grabbing. Each callback converts the payload into BeforeImage, applies the
 * mirror/rotation settings and an optional HALCON map into m_Image, and then sets the base class
 * wait handles so threads blocked on a frame can continue. After deserialization the SDK object is
 * rebuilt first, then the map and the selected device.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using HalconDotNet;
using ZenviNo;
using System.Drawing;
using System.Windows;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Extensions.Logging;

namespace ZenviNo
{
    /// <summary>
    /// Only fields without NonSerialized, such as CheckMap and path, and whatever CamerBase
    /// serializes survive serialization; the SDK handle, callback delegate, map image and device
    /// descriptor are rebuilt by the two serialization callbacks near the end of the class.
    /// </summary>
    [Serializable]
    public class OPTmvdll : CamerBase
    {

        /// <summary>
        /// Device descriptor set through extInfo or by FindCBySN; ConnectDev passes it to
        /// CreateDevice, so it must be chosen before connecting.
        /// </summary>
        [NonSerialized]
        SciCamera.Net.SciCam.SCI_DEVICE_INFO CurDevice;
        /// <summary>
        /// SDK handle for this one device; it is recreated in OnDeSerializingMethod because field
        /// initializers do not run when a serializer rebuilds the object.
        /// </summary>
        [NonSerialized]
        SciCamera.Net.SciCam m_SciCamera = new SciCamera.Net.SciCam();
        /// <summary>
        /// Holds the delegate given to RegisterPayloadCallBack so this object keeps it referenced
        /// for as long as the SDK may call it; a delegate referenced only from native code could be
        /// collected by the garbage collector.
        /// </summary>
        [NonSerialized]
        SciCamera.Net.SciCam.fnOnPayloadDelegate m_imageCallBack;


        /// <summary>
        /// Map image used by MapImage in GrabPayloadData; it is read from path on deserialization
        /// when CheckMap is set, and frames are mapped only while it is initialized.
        /// </summary>
        [NonSerialized]
        internal HObject Mapimg = new HObject();

        /// <summary>
        /// Counts callbacks that arrive outside software trigger mode; it is incremented under
        /// waitlock and written to the log.
        /// </summary>
        [NonSerialized]
        int Callbackindex = 0;  //用于排查bug

        /// <summary>
        /// Serialized switch: when true, the map is loaded from path after deserialization and
        /// every frame is passed through MapImage.
        /// </summary>
        internal bool CheckMap = false;


        /// <summary>
        /// MAPping 数据存储的路径
        /// </summary>
        internal string path = System.Windows.Forms.Application.StartupPath + "\\map.hobj";

        /// <summary>
        /// Static, so one lock is shared by every instance and callbacks from several cameras take
        /// turns in the counting block.
        /// </summary>
        private static readonly object waitlock = new object();

        /// <summary>
        /// Only forwards the device type; the camera is not opened until ConnectDev runs.
        /// </summary>
        public OPTmvdll(DeviceType _DeviceType)
            : base(_DeviceType)
        {

        }

        /// <summary>
        /// The m_ properties read and write the base class fields that SetParam and the trigger
        /// logic use; setting them alone changes nothing on the camera until SetParam or the
        /// matching Set method runs.
        /// </summary>
        public string m_TriggerSource
        {
            set { _TriggerSource = value; }
            get { return _TriggerSource; }
        }



        /// <summary>
        /// SetParam writes this value to ExposureTime, and SetExposureTime updates it as well.
        /// </summary>
        public float m_ExposeTime
        {
            set { _ExposeTime = value; }
            get { return _ExposeTime; }
        }


        /// <summary>
        /// Holds the value that SetTriggerMode stores; 1 means software trigger and is the value
        /// CaptureImage and GrabPayloadData test.
        /// </summary>
        public int m_TrigerMode
        {
            set { _TrigerMode = value; }
            get { return _TrigerMode; }
        }

        public float m_Framerate
        {
            set { _Framerate = value; }
            get { return _Framerate; }
        }



        public float m_Gain
        {
            set { _Gain = value; }
            get { return _Gain; }
        }



        /// <summary>
        /// Boxed access to CurDevice; assigning a value that is not a SCI_DEVICE_INFO makes the
        /// setter throw InvalidCastException.
        /// </summary>
        public object extInfo
        {
            set { CurDevice = (SciCamera.Net.SciCam.SCI_DEVICE_INFO)value; }
            get { return CurDevice; }
        }

        /// <summary>
        /// Only stores the setting; GrabPayloadData applies it to each later frame through
        /// AffineImage, so images already delivered are unchanged.
        /// </summary>
        public override bool SetMirror(IMG_ADJUST adjust)
        {
            m_ImgAdjust = adjust;
            return true;
        }
        /// <summary>
        /// Same as SetMirror for rotation; it always returns true because nothing is sent to the
        /// camera.
        /// </summary>
        public override bool SetRotote(IMG_Rotate rotate)
        {
            m_ImgRotate = rotate;
            return true;
        }

        /// <summary>
        /// 查找OPT相机
        /// </summary>
        /// <param name="m_CamInfoList">返回相机得信息</param>
        public static void SearchCameras(out List<CamInfo> m_CamInfoList)
        {
            // Searches GigE and USB3 transports in one call by OR-ing the two type flags, decodes
            // each device's transport-specific info and builds a CamInfo whose display name
            // prefers the user-defined name. Any exception replaces the list with a new empty one,
            // dropping cameras already collected, and shows an error box.
            try
            {
                SciCamera.Net.SciCam.SCI_DEVICE_INFO_LIST deviceInfoList = new SciCamera.Net.SciCam.SCI_DEVICE_INFO_LIST();
                // The list is created before discovery, so the early returns below hand back an
                // empty list rather than null.
                m_CamInfoList = new List<CamInfo>();
                System.GC.Collect();
                uint nRet = SciCamera.Net.SciCam.DiscoveryDevices(ref deviceInfoList, ((uint)SciCamera.Net.SciCam.SciCamTLType.SCI_CAM_TYPE_GIGE |
                                                                                     (uint)SciCamera.Net.SciCam.SciCamTLType.SCI_CAM_TYPE_U3V));
                // A failed discovery call shows an error and returns the empty list.
                if (0 != nRet)
                {
                    UI_MessageBox.Instance.MessageBoxShow("查找设备失败", TipType.Error);
                    return;
                }

                if (0 == deviceInfoList.count)
                {
                    return;
                }
                else
                {
                    for (int i = 0; i < deviceInfoList.count; i++)
                    {
                        CamInfo camInfo = new CamInfo();
                        SciCamera.Net.SciCam.SCI_DEVICE_INFO devInfo = deviceInfoList.pDevInfo[i];

                        switch (devInfo.tlType)
                        {
                            case SciCamera.Net.SciCam.SciCamTLType.SCI_CAM_TYPE_GIGE:
                                // ByteToStruct turns the raw info bytes into the GigE structure so
                                // that its name and serial fields can be read.
                                var gigeInfo = (SciCamera.Net.SciCam.SCI_DEVICE_GIGE_INFO)SciCamera.Net.SciCam.ByteToStruct(devInfo.info.gigeInfo, typeof(SciCamera.Net.SciCam.SCI_DEVICE_GIGE_INFO));
                                // Example: userDefineName "Cam1" with serial "S1" gives the mask
                                // "GigE: Cam1 (S1)" and m_CamName "Cam1"; with an empty user name,
                                // manufacturer "M" and model "N", the mask is "GigE: M N (S1)" and
                                // m_CamName falls back to "S1".
                                if (gigeInfo.userDefineName != "")
                                {
                                    camInfo.m_MaskName = "GigE: " + gigeInfo.userDefineName + " (" + gigeInfo.serialNumber + ")";
                                }
                                else
                                {
                                    camInfo.m_MaskName = "GigE: " + gigeInfo.manufactureName + " " + gigeInfo.modelName + " (" + gigeInfo.serialNumber + ")";
                                }
                                if (gigeInfo.userDefineName == "")
                                    camInfo.m_CamName = gigeInfo.serialNumber;
                                else
                                    camInfo.m_CamName = gigeInfo.userDefineName;
                                // m_UniqueName holds the manufacturer name tested by the filter
                                // below; mExtInfo keeps the raw descriptor so it can later be
                                // handed to extInfo.
                                camInfo.m_SerialNO = gigeInfo.serialNumber;
                                camInfo.m_UniqueName = gigeInfo.manufactureName;
                                camInfo.mExtInfo = devInfo;
                                break;
                            // Same naming rules as the GigE case, with the prefix "USB: ".
                            case SciCamera.Net.SciCam.SciCamTLType.SCI_CAM_TYPE_U3V:
                                var usb3Info = (SciCamera.Net.SciCam.SCI_DEVICE_USB3_INFO)SciCamera.Net.SciCam.ByteToStruct(devInfo.info.usb3Info, typeof(SciCamera.Net.SciCam.SCI_DEVICE_USB3_INFO));
                                if (usb3Info.userDefineName != "")
                                {
                                    camInfo.m_MaskName = "USB: " + usb3Info.userDefineName + " (" + usb3Info.serialNumber + ")";
                                }
                                else
                                {
                                    camInfo.m_MaskName = "USB: " + usb3Info.manufactureName + " " + usb3Info.modelName + " (" + usb3Info.serialNumber + ")";
                                }
                                if (usb3Info.userDefineName == "")
                                    camInfo.m_CamName = usb3Info.serialNumber;
                                else
                                    camInfo.m_CamName = usb3Info.userDefineName;
                                camInfo.m_SerialNO = usb3Info.serialNumber;
                                camInfo.m_UniqueName = usb3Info.manufactureName;
                                camInfo.mExtInfo = devInfo;
                                break;
                            default:
                                break;
                        }
                        // Only devices whose manufacturer name contains "OPT" are returned; other
                        // cameras found by discovery are skipped.
                        if(camInfo.m_UniqueName.Contains("OPT") || camInfo.m_UniqueName.Contains("OPT MV"))
                        m_CamInfoList.Add(camInfo);//加载当前相机
                    }
                }
            }
            catch
            {
                m_CamInfoList = new List<CamInfo>();
                UI_MessageBox.Instance.MessageBoxShow("搜索相机失败，请确认是否已安装相机驱动", TipType.Error);
            }
        }

        /// <summary>
        /// With byHand true, the camera is switched to software trigger, a TriggerSoftware command
        /// is sent and the previous mode is restored; only the command's return code decides the
        /// result. Otherwise a command is sent only in software mode, after waiting on SignalWait;
        /// in any other mode nothing is sent and the method returns true.
        /// </summary>
        public override bool CaptureImage(bool byHand)
        {
            try
            {
                if (m_SciCamera == null)
                {
                    UI_Out.M_instance.OutputMsg("相机未连接", Color.Red);
                    return false;
                }
                // nRet starts at 0, so a path that sends no command reports success.
                uint nRet = 0;

                if (byHand)
                {

                    // The stored int is cast back to TRIGGER_MODE and reapplied after the command,
                    // so a camera in an edge trigger mode goes back to it once the manual frame
                    // has been requested.
                    TRIGGER_MODE previousMode = (TRIGGER_MODE)m_TrigerMode;
                    SetTriggerMode(TRIGGER_MODE.软触发);
                    nRet = m_SciCamera.SetCommandValue("TriggerSoftware");
                    SetTriggerMode(previousMode);
                }
                else
                {
                    // Only software trigger mode (1) sends a command here; in the other modes,
                    // frame starts are left to the trigger configured on the camera.
                    if (_TrigerMode == 1)
                    {
                        if (SignalWait != null)
                        {
                            // Reset before WaitOne discards any earlier signal, so this thread
                            // blocks until another thread sets SignalWait after this point.
                            SignalWait.Reset();
                            SignalWait.WaitOne();//等待取图
                        }

                        nRet = m_SciCamera.SetCommandValue("TriggerSoftware");
                    }
                }





                // A nonzero SDK code is shown to the user through ShowMsg and reported as false.
                if (0 != nRet)
                {
                    ShowMsg("CaptureImage!", nRet);
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported as false without a message box.
                Tool.Log.SaveError(ex);
                return false;
            }
        }



        /// <summary>
        /// Builds "msg: Error code = N: " for a nonzero code and appends the description of the
        /// matching SciCamRetValue; for code 0 the text starts with msg alone. Codes with no case
        /// end right after the colon. The result is always shown in an error message box.
        /// </summary>
        private void ShowMsg(string msg, uint nErrorNum)
        {
            string errorMsg;
            if (nErrorNum == 0)
            {
                errorMsg = msg;
            }
            else
            {
                errorMsg = msg + ": " + "Error code = " + string.Format("{0}", nErrorNum) + ": ";
            }

            switch (nErrorNum)
            {
                case (int)SciCamera.Net.SciCam.SciCamRetValue.OK:
                    errorMsg += " Success.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_INITIALIZATIONOBJECT:
                    errorMsg += " Incorrect initialization object.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_PARAMETER_INVALID:
                    errorMsg += " Parameter is invalid.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SDK_MISMATCH:
                    errorMsg += " SDK version mismatch.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_UNKNOWN:
                    errorMsg += " Unknow error.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_FUNCTION_CONFLICT:
                    errorMsg += " Function or interface call conflict.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_GIGE_SEARCH_CAMERA:
                    errorMsg += " Failed to search camera.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_GIGE_MODIFY_CAM_IP:
                    errorMsg += " Failed to modify camera ip address.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_GIGE_MODIFY_PERSISTENT_IP:
                    errorMsg += " Failed to modify persistent camera ip address.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CREATE_CAMERA:
                    errorMsg += " Failed to create a camera object.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_OPERATE:
                    errorMsg += " Camera operation exception.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_NOFIND:
                    errorMsg += " Cannot to find camera.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_OFFLINE:
                    errorMsg += " Camera is offline.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_OPEN:
                    errorMsg += " Failed to open camera.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_MISMATCH_ACQ:
                    errorMsg += " Camera mismatch witch ACQ.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_NOSUPPORT:
                    errorMsg += " Camera does not support.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_NOT_OPEN:
                    errorMsg += " Camera isn't open.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_OPENED:
                    errorMsg += " Camera allready open.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_OCCUPIED:
                    errorMsg += " Camera occupied by another device.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_REMOVE:
                    errorMsg += " The camera was removed.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_GRAB:
                    errorMsg += " Failed to start grab.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_NO_GRAB:
                    errorMsg += " Camera isn't grabbing.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_BEING_GRABBING:
                    errorMsg += " Camera is grabbing.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_GRAB_FAILED:
                    errorMsg += " Camera grab failed.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_GRAB_IMAGE_TIMEOUT:
                    errorMsg += " Grab image timeout.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_WAITFORTRIGGER:
                    errorMsg += " Wait for trigger failed.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_SET_SOFTWARETRIGGER:
                    errorMsg += " Failed to set software trigger.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_GRAB_IMAGE:
                    errorMsg += " Camera grab image exception.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_ACQ_ABORT:
                    errorMsg += " Capture interrupted.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CAMERA_ACQ_BUF_LEN_NOT_ENOUGH:
                    errorMsg += " Insufficient buffer for capture.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CONFIG_SET_PARAM:
                    errorMsg += " Failed to set parameter value.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CONFIG_GET_PARAM:
                    errorMsg += " Failed to Get parameter value.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_COMMAND_SEND_FAILED:
                    errorMsg += " Failed to send command.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_GVCP_COMMAND_ACK_LOST:
                    errorMsg += " Get ACK failed, maybe result of wrong IP.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CONFIG_OPEN_FILE:
                    errorMsg += " Open camera configuration file error.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CONFIG_XML_TYPE:
                    errorMsg += " XML type error.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_NAME_INVALID:
                    errorMsg += " Node name is invalid.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_FORBIDDEN_READ:
                    errorMsg += " Node is forbidden to read.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_FORBIDDEN_WRITE:
                    errorMsg += " Node is forbidden to write.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_TYPE:
                    errorMsg += " Node type is invalid.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_TYPE_MISMATCH:
                    errorMsg += " Node type is unmatched.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_NODE_VALUE:
                    errorMsg += " The value of node is wrong.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_GET_NODEMAP:
                    errorMsg += " Failed to access the node map.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_GET_ROOT:
                    errorMsg += " Failed to get root node.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_NODEMAP_TRAVERSE_NODE:
                    errorMsg += " Failed to traverse nodes.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_IMAGE_INVALID:
                    errorMsg += " Image data is invalid.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_IMAGE_CREATE_FILE_FAILURE:
                    errorMsg += " Failed to create image file.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_IMAGE_NO_SUPPORT:
                    errorMsg += " Image type does not support.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_IMAGE_NOT_COMPLETE:
                    errorMsg += " Grab Image not complete.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_IMAGE_CONVERTED_FAILED:
                    errorMsg += " Failed to convert to image.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_IMAGE_INVALID_FORMAT:
                    errorMsg += " Image format is wrong.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_IMAGE_GET_IMAGE_ATTR:
                    errorMsg += " Failed to get image properties (e.g., width, height).";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_IMAGE_OUT_OF_BOUNDS:
                    errorMsg += " Image data out of bounds.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CHUNK_INFO_NULL:
                    errorMsg += " Chunk data is empty.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CHUNK_LENGTH_INVALID:
                    errorMsg += " Chunk data length is abnormal.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_CHUNK_PARSER_FAILED:
                    errorMsg += " Chunk parsing exception.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_RES_MALLOC:
                    errorMsg += " Memory allocation failed.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_RES_APPENDBUFFER:
                    errorMsg += " Failed to append buffer.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_RES_NOENOUGH:
                    errorMsg += " System resource exhausted.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_RES_COPYTO_DEST:
                    errorMsg += " Insufficient memory length at the target address.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_GET_CTI:
                    errorMsg += " Failed to get CTI object.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_GET_PORT:
                    errorMsg += " Failed to get any port (card port, data stream port, or device port) is null.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_GET_IF_PORT:
                    errorMsg += " Failed to get IF port.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_GET_DEV_PORT:
                    errorMsg += " Failed to get device port.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_GET_DEV_PORT_DS:
                    errorMsg += " Failed to get device data stream port.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_GET_DS:
                    errorMsg += " Failed to get device data stream.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_DS_COUNT_ERR:
                    errorMsg += " Device data stream count is zero.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_GET_ID:
                    errorMsg += " Failed to get device data stream ID.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_OPEN_DS:
                    errorMsg += " Failed to open data stream.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_NODEMAP:
                    errorMsg += " Device nodemap is null.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_PALYLOAD_SIZE:
                    errorMsg += " Invalid payload size.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_REGISTER_IMAGE_EVENT:
                    errorMsg += " Failed to register image event.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_CTI:
                    errorMsg += " CTI error.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_DS:
                    errorMsg += " DS error.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_GENTL:
                    errorMsg += " GenTL Event error.";
                    break;
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_SNAPSHOT_BUF:
                    errorMsg += " Buf error.";
                    break;
                // The feature file error codes fall through to default and add no description.
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_FEATURE_SAVE_NAME:
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_FEATURE_PARSE_FAILED:
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_FEATURE_NODEMAP_EXPORT:
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_FEATURE_NODEMAP_IMPORT:
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_FEATURE_IMPORT_FAILED:
                case (int)SciCamera.Net.SciCam.SciCamRetValue.ERR_FEATURE_READ_FILE_FAILED:
                default:
                    break;
            }
            UI_MessageBox.Instance.MessageBoxShow(errorMsg, TipType.Error);
        }


        /// <summary>
        /// Called by the SDK for each payload once ConnectDev has registered it. Steps: convert
        /// into BeforeImage, derive m_Image with mirror and rotation, optionally remap, then
        /// release the waiting threads and pass the image to the display callback.
        /// </summary>
        private void GrabPayloadData(IntPtr payload, IntPtr tag)
        {
            try
            {

                int nRet = GetConvertedInfo(payload);
                // The previous frame is disposed before the new one replaces it, so an m_Image
                // reference kept from an earlier frame is disposed once the next frame arrives.
                m_Image?.Dispose();
                m_Image = new HImage();
                m_Image = AffineImage(BeforeImage, m_ImgAdjust, m_ImgRotate);
                // Outside software trigger mode each callback is counted and logged under
                // waitlock; the clone made there is disposed at once.
                if (_TrigerMode != 1)
                {
                    lock (waitlock)
                    {
                        Callbackindex++;
                        Solution._logger.LogInformation("回调次数：" + Callbackindex.ToString());
                        HImage temp = m_Image.Clone();
                        temp.Dispose();
                    }
                }
                // Mapping runs only when CheckMap is set and a map was loaded; an uninitialized
                // Mapimg skips it even if CheckMap is true.
                if (Mapimg != null && Mapimg.IsInitialized() && CheckMap)
                {
                    HObject mappedImage;
                    HOperatorSet.MapImage(m_Image, Mapimg, out mappedImage);
                    // When AffineImage returned BeforeImage itself, disposing m_Image would
                    // dispose BeforeImage as well, so only a distinct object is released before
                    // the mapped image replaces it.
                    if (!ReferenceEquals(m_Image, BeforeImage)) m_Image.Dispose();
                    m_Image = new HImage(mappedImage);
                    mappedImage.Dispose();
                }
                // All four base class wait handles are set for every frame, so any thread waiting
                // on eventWait, camerWait, camerfresh or Multipleframe wakes once m_Image is
                // ready.
                eventWait.Set();
                camerWait.Set();
                camerfresh.Set();
                Multipleframe.Set();
                // The display callback fires only while UI_OPTmv.Instance exists and
                // dispImgCallback is assigned; it receives m_Image with index 0.
                if (UI_OPTmv.Instance != null)
                {
                    if (dispImgCallback != null)
                    {
                        dispImgCallback(m_Image, 0);
                    }
                }


            }
            catch
            {
                // The handles are still set when processing throws, so waiting threads are not
                // left blocked by a frame that could not be processed.
                eventWait.Set();
                camerWait.Set();
                camerfresh.Set();
                Multipleframe.Set();
            }
        }

        /// <summary>
        /// Runs after the fields are restored. It recreates Mapimg, whose initializer did not run,
        /// and loads the map from path only when CheckMap is set and the file exists. It then looks
        /// up the camera by its serial number so that CurDevice is ready for ConnectDev.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeSerializedMethod(System.Runtime.Serialization.StreamingContext context)
        {

            if (Mapimg == null)
                Mapimg = new HObject();
            if (CheckMap)
            {
                if (File.Exists(path))
                    Mapimg.ReadObject(path);
            }

            FindCBySN(m_SerialNo);
        }


        /// <summary>
        /// Returns -1 when the payload pointer is zero, its attributes cannot be read, the frame is
        /// incomplete or not an SCI_CAM_PAYLOAD_IMAGE_IDEAL payload, or the image pointer cannot be
        /// obtained. Otherwise it returns 0, even when a conversion below fails and BeforeImage
        /// stays empty.
        /// </summary>
        private int GetConvertedInfo(IntPtr payload)
        {
            // BeforeImage is replaced before any check, so an early -1 still leaves a new, empty
            // image rather than the previous frame.
            BeforeImage?.Dispose();
            BeforeImage = new HImage();
            if (payload == IntPtr.Zero)
            {
                return -1;
            }

            //获取图像属性
            SciCamera.Net.SciCam.SCI_CAM_PAYLOAD_ATTRIBUTE attr = new SciCamera.Net.SciCam.SCI_CAM_PAYLOAD_ATTRIBUTE();
            uint nRet = SciCamera.Net.SciCam.PayloadGetAttribute(payload, ref attr);
            if (nRet != 0)
            {
                return -1;
            }

            bool isComplete = attr.isComplete;
            SciCamera.Net.SciCam.SciCamPayloadMode payloadMode = attr.payloadMode;
            SciCamera.Net.SciCam.SciCamPixelType pixelFormat = attr.imgAttr.pixelType;
            ulong nWidth = attr.imgAttr.width;
            ulong nHeight = attr.imgAttr.height;
            ulong nFrameID = attr.frameID;

            // Incomplete frames and non-ideal payloads are dropped here, before any buffer is
            // allocated.
            if (!isComplete || payloadMode != SciCamera.Net.SciCam.SciCamPayloadMode.SCI_CAM_PAYLOAD_IMAGE_IDEAL)
            {
                return -1;
            }

            IntPtr pImage = new IntPtr();
            // PayloadGetImage yields the image pointer that serves as the source of both
            // conversion calls below.
            nRet = SciCamera.Net.SciCam.PayloadGetImage(payload, ref pImage);
            if (nRet != 0)
            {
                return -1;
            }

            long bufferLen = 0;
            IntPtr pBuffer = IntPtr.Zero;

            // Every listed mono format, packed or not, is converted to Mono8, so BeforeImage is a
            // one-channel byte image for all of them.
            switch (pixelFormat)
            {
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono1p:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono2p:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono4p:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono8_Signed:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono8:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono10:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono10p:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono12:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono12p:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono14:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono16:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono10_Packed:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono12_Packed:
                case SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono14p:
                    {
                        // The first call passes IntPtr.Zero and leaves the needed size in
                        // bufferLen; the second call fills a buffer of exactly that size.
                        nRet = SciCamera.Net.SciCam.PayloadConvertImage(ref attr.imgAttr, pImage, SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono8, IntPtr.Zero, ref bufferLen, true);
                        if (nRet == 0)
                        {
                            try
                            {
                                // bufferLen is a long and is cast to int for AllocHGlobal.
                                pBuffer = Marshal.AllocHGlobal((int)bufferLen);
                                nRet = SciCamera.Net.SciCam.PayloadConvertImage(ref attr.imgAttr, pImage, SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_Mono8, pBuffer, ref bufferLen, true);
                                if (nRet == 0)
                                {
                                    // GenImage1 with "byte" reads width × height bytes and copies
                                    // them into the HALCON image, so a 1920 × 1080 frame takes
                                    // 2,073,600 bytes and the buffer can be freed afterwards in
                                    // finally.
                                    BeforeImage.GenImage1("byte", (int)nWidth, (int)nHeight, pBuffer);
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            finally
                            {
                                // Once allocated, the unmanaged buffer is freed on every path,
                                // including when the second conversion or GenImage1 fails.
                                if (pBuffer != IntPtr.Zero)
                                {
                                    Marshal.FreeHGlobal(pBuffer);
                                }
                            }
                        }

                        break;
                    }
                default:
                    {
                        // All non-mono pixel formats are asked for as packed RGB8, using the same
                        // query-size-then-fill pattern as the mono branch; the interleaved R, G, B
                        // bytes become a three-channel image.
                        nRet = SciCamera.Net.SciCam.PayloadConvertImage(ref attr.imgAttr, pImage, SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_RGB8_Packed, IntPtr.Zero, ref bufferLen, true);
                        if (nRet == 0)
                        {
                            try
                            {
                                pBuffer = Marshal.AllocHGlobal((int)bufferLen);
                                nRet = SciCamera.Net.SciCam.PayloadConvertImage(ref attr.imgAttr, pImage, SciCamera.Net.SciCam.SciCamPixelType.PixelType_Gvsp_RGB8_Packed, pBuffer, ref bufferLen, true);
                                if (nRet == 0)
                                {
                                    // "rgb" with "byte" reads three bytes per pixel, so a 640 ×
                                    // 480 frame uses 921,600 bytes from pBuffer; the pixels are
                                    // copied, which lets the buffer be freed below.
                                    BeforeImage.GenImageInterleaved(pBuffer, "rgb", (int)nWidth, (int)nHeight, -1, "byte", (int)nWidth, (int)nHeight, 0, 0, -1, 0);
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            finally
                            {
                                if (pBuffer != IntPtr.Zero)
                                {
                                    Marshal.FreeHGlobal(pBuffer);
                                }
                            }
                        }
                        break;
                    }
            }

            return 0;
        }


        /// <summary>
        /// Order matters: the base class runs first and any open device is closed. The device is
        /// then created from CurDevice, opened, configured by SetParam, given the callback and
        /// started. A failure at any step undoes what was opened so far and returns with
        /// m_bConnected false.
        /// </summary>
        public override void ConnectDev()
        {
            try
            {
                base.ConnectDev();
                DisConnectDev();

                // Recreates the SDK object if it is missing before a device is created from it.
                if (m_SciCamera == null)
                {
                    m_SciCamera = new SciCamera.Net.SciCam();
                    if (m_SciCamera == null)
                    {
                        return;
                    }
                }

                uint nRet = m_SciCamera.CreateDevice(ref CurDevice);
                if (0 != nRet)
                {
                    UI_Out.M_instance.Output("创建相机失败", Color.Red);
                    return;
                }
                //连接
                nRet = m_SciCamera.OpenDevice();
                if (0 != nRet)
                {
                    UI_Out.M_instance.Output("打开相机失败", Color.Red);
                    m_SciCamera.DeleteDevice();
                    return;
                }


                // Settings are pushed after OpenDevice and before StartGrabbing, so the first
                // frames already use the stored trigger, exposure and gain.
                SetParam();

                m_imageCallBack = GrabPayloadData;
                nRet = m_SciCamera.RegisterPayloadCallBack(m_imageCallBack, IntPtr.Zero, true);

                nRet = m_SciCamera.StartGrabbing();
                if (0 != nRet)
                {
                    UI_Out.M_instance.Output("启动采集失败", Color.Red);
                    // A start failure closes and deletes the device, so no opened device is left
                    // behind.
                    m_SciCamera.CloseDevice();
                    m_SciCamera.DeleteDevice();
                    return;
                }
                // m_bConnected becomes true only after grabbing has started; DisConnectDev relies
                // on it to decide whether there is a device to close.
                m_bConnected = true;
            }
            catch (Exception ex)
            {
                m_bConnected = false;
                UI_MessageBox.Instance.MessageBoxShow("打开相机失败！", TipType.Warn);
                Tool.Log.SaveError(ex);
            }
        }



        /// <summary>
        /// Does nothing unless connected. A failed CloseDevice is reported but DeleteDevice still
        /// runs, and the flag is cleared either way.
        /// </summary>
        public override void DisConnectDev()
        {
            if (m_bConnected)
            {
                uint nRet = m_SciCamera.CloseDevice();
                if (0 != nRet)
                {
                    UI_Out.M_instance.Output("关闭相机失败", Color.Red);
                }
                nRet = m_SciCamera.DeleteDevice();
                if (0 != nRet)
                {
                    UI_Out.M_instance.Output("注销相机失败", Color.Red);
                }
                m_bConnected = false;
            }
        }

        public override void SaveSetting(string filePath)
        {
        }

        /// <summary>
        /// Acts only when the file exists, and then passes its path to the SDK object's
        /// FeatureSave.
        /// </summary>
        public override void LoadSetting(string filePath)
        {
            if (File.Exists(filePath))
                m_SciCamera.FeatureSave(filePath);
        }



        /// <summary>
        /// TriggerMode is switched off only for 内触发 and on for every other mode. Return codes are
        /// summed, so any single failing call makes the result false. m_TrigerMode is then stored
        /// as the internal-trigger value, 1 for software, 2 for rising edge and 3 for falling edge.
        /// </summary>
        public override bool SetTriggerMode(TRIGGER_MODE mode)
        {
            uint nRet = 0;
            // TriggerMode is written before source and activation. Example: if the TriggerMode
            // write returns 0 and the TriggerSource write returns a nonzero code, the sum is
            // nonzero and the method returns false, although m_TrigerMode has still been updated.
            if (mode == TRIGGER_MODE.内触发)
                nRet += m_SciCamera.SetEnumValue("TriggerMode", (long)SciCamera.Net.SciCam.SciCamTriggerState.OFF);
            else
                nRet += m_SciCamera.SetEnumValue("TriggerMode", (long)SciCamera.Net.SciCam.SciCamTriggerState.ON);

            switch (mode)
            {
                case TRIGGER_MODE.内触发://内触发
                    m_TrigerMode = (int)TRIGGER_MODE.内触发;
                    break;
                case TRIGGER_MODE.软触发:
                    nRet += m_SciCamera.SetEnumValueByString("TriggerSource", "Software");
                    m_TrigerMode = 1;

                    break;
                case TRIGGER_MODE.上升沿:
                    // Edge modes take the source from _TriggerSource, so m_TriggerSource must name
                    // a source the camera accepts before this runs.
                    nRet += m_SciCamera.SetEnumValueByString("TriggerSource", _TriggerSource);
                    nRet += m_SciCamera.SetEnumValue("TriggerActivation", (long)SciCamera.Net.SciCam.SciCamTriggerActivation.RISING_EDGE);
                    m_TrigerMode = 2;
                    break;
                case TRIGGER_MODE.下降沿:
                    nRet += m_SciCamera.SetEnumValueByString("TriggerSource", _TriggerSource);
                    nRet += m_SciCamera.SetEnumValue("TriggerActivation", (long)SciCamera.Net.SciCam.SciCamTriggerActivation.FALLING_EDGE);
                    m_TrigerMode = 3;

                    break;
                // An unlisted mode leaves m_TrigerMode unchanged, although TriggerMode has already
                // been set to ON.
                default:
                    break;
            }
            if (nRet != 0)
                return false;
            else
                return true;
        }


        /// <summary>
        /// Applies the stored settings in order. Trigger mode comes first. ExposureTime and Gain
        /// follow, each with its automatic mode switched off first so the fixed value is kept.
        /// GevHeartbeatTimeout is then set to 3000, and the base class settings come last. Return
        /// codes here are not passed to the caller.
        /// </summary>
        public override void SetParam()
        {
            uint nRet = 0;

            // _TrigerMode is cast to TRIGGER_MODE as stored; SetTriggerMode then writes its own
            // value back.
            SetTriggerMode((TRIGGER_MODE)_TrigerMode);
            m_SciCamera.SetEnumValue("ExposureAuto", (long)SciCamera.Net.SciCam.SciCamAutoState.OFF);
            nRet = m_SciCamera.SetFloatValue("ExposureTime", m_ExposeTime);
            m_SciCamera.SetEnumValue("GainAuto", (long)SciCamera.Net.SciCam.SciCamAutoState.OFF);
            nRet = m_SciCamera.SetFloatValue("Gain", m_Gain);

            nRet = m_SciCamera.SetIntValue("GevHeartbeatTimeout", 3000L);


            // base.SetParam runs last, after the camera-specific values have been written.
            base.SetParam();
        }



        /// <summary>
        /// The value is stored before it is written, so a value the camera rejects still stays in
        /// m_ExposeTime and is sent again by SetParam on the next connect. The double is narrowed
        /// to float, so for example 10000.123456789 becomes about 10000.123.
        /// </summary>
        public override bool SetExposureTime(double dValue)
        {
            try
            {
                m_ExposeTime = (float)dValue;
                uint nRet = m_SciCamera.SetFloatValue("ExposureTime", m_ExposeTime);
                if (0 != nRet)
                {
                    ShowMsg("Set Exposure Time Fail!", nRet);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
                return false;
            }
        }


        /// <summary>
        /// Same pattern as SetExposureTime for Gain: the value is stored first and written second,
        /// and an exception returns false without logging.
        /// </summary>
        public override bool SetGain(double dValue)
        {

            try
            {
                m_Gain = (float)dValue;
                uint nRet = m_SciCamera.SetFloatValue("Gain", m_Gain);
                if (0 != nRet)
                {
                    ShowMsg("Set Exposure Time Fail!", nRet);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs before the fields are filled. A serializer does not run field initializers, so the
        /// SDK object is created here for ConnectDev and the setters to use.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        internal void OnDeSerializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            m_SciCamera = new SciCamera.Net.SciCam();
        }

        /// <summary>
        /// 通过序列号匹配到相机
        /// </summary>
        /// <param name="serialNumber"></param>
        public void FindCBySN(string serialNumber)
        {
            // Rediscovers GigE and USB3 devices and stores the first one whose serial number
            // equals serialNumber in CurDevice. No match, or a failed discovery, leaves CurDevice
            // as it was, and other transport types are skipped.
            SciCamera.Net.SciCam.SCI_DEVICE_INFO_LIST deviceInfoList = new SciCamera.Net.SciCam.SCI_DEVICE_INFO_LIST();
            System.GC.Collect();
            //获取所有设备信息
            uint nRet = SciCamera.Net.SciCam.DiscoveryDevices(ref deviceInfoList,
                ((uint)SciCamera.Net.SciCam.SciCamTLType.SCI_CAM_TYPE_GIGE |
                (uint)SciCamera.Net.SciCam.SciCamTLType.SCI_CAM_TYPE_U3V));
            if (0 != nRet)
            {
                UI_MessageBox.Instance.MessageBoxShow("没有找到任何设备,请确认相机是否连接好", TipType.Error);
            }
            else
            {
                for (int i = 0; i < deviceInfoList.count; i++)
                {
                    SciCamera.Net.SciCam.SCI_DEVICE_INFO devInfo = deviceInfoList.pDevInfo[i];

                    switch (devInfo.tlType)
                    {
                        case SciCamera.Net.SciCam.SciCamTLType.SCI_CAM_TYPE_GIGE:
                            var gigeInfo = (SciCamera.Net.SciCam.SCI_DEVICE_GIGE_INFO)SciCamera.Net.SciCam.ByteToStruct(devInfo.info.gigeInfo, typeof(SciCamera.Net.SciCam.SCI_DEVICE_GIGE_INFO));
                            // Ordinal string equality, so the serial number must match exactly,
                            // including case.
                            if (serialNumber == gigeInfo.serialNumber)
                            {
                                CurDevice = devInfo;
                                return;
                            }
                            break;
                        case SciCamera.Net.SciCam.SciCamTLType.SCI_CAM_TYPE_U3V:
                            var usb3Info = (SciCamera.Net.SciCam.SCI_DEVICE_USB3_INFO)SciCamera.Net.SciCam.ByteToStruct(devInfo.info.usb3Info, typeof(SciCamera.Net.SciCam.SCI_DEVICE_USB3_INFO));
                            if (serialNumber == usb3Info.serialNumber)
                            { CurDevice = devInfo; return; }

                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }


}
