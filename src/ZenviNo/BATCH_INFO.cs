
namespace ZenviNo
{
    //图像大小、分辨率数据
    public struct BATCH_INFO
    {

        /// <summary>
        /// Both width and height count pixels, while the two interval fields are the measuring
        /// pitch in millimetres. One pixel step along X therefore spans xInterval mm.
        /// </summary>
        public System.UInt32 version;    //!< ヘッダ情報のバージョン番号
        public System.Int32 width;       //!< データ幅 (Pixel)
        public System.Int32 height;      //!< データ高 (Pixel)
        public System.Double xInterval;  //!< X方向の測定ピッチ   (mm)
        public System.Double yInterval;  //!< Y方向の測定ピッチ   (mm)
    }

    /// <summary>
    /// TCP头文件信息
    /// </summary>
    public struct PointCloudHead
    {
        /// <summary>
        /// This carries the same size and pitch fields as BATCH_INFO, but without the version
        /// field.
        /// </summary>
        public int _height;

        public int _width;

        public double _xInterval;

        public double _yInterval;
    }
}
