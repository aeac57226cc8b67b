using System;

namespace ZenviNo
{
    /// <summary>
    /// 视觉检测参数结构
    /// </summary>
    [Serializable]
    public class CircleAOIParameter
    {
        /// <summary>
        /// 进口最小圆个数
        /// </summary>
        public double InComingMinCir = 0;

        /// <summary>
        /// 进口最大圆个数
        /// </summary>
        public double InComingMaxCir = 10;

        /// <summary>
        /// 进口胶点距离
        /// </summary>
        public double InComingDistance = 10;

        /// <summary>
        /// 起胶点最小圆个数
        /// </summary>
        public double FirstGlueMinCir = 0;

        /// <summary>
        /// 起胶点最大圆个数
        /// </summary>
        public double FirstGlueMaxCir = 10;

        /// <summary>
        /// 起胶点距离
        /// </summary>
        public double FirstGlueDistance = 10;
        /// <summary>
        /// 第一胶点的圆度
        /// </summary>
        public double FirstGlueCircularity = 0;

        /// <summary>
        /// Pol与第一胶点包围框间距
        /// </summary>
        public double FirstGluePOLDistance = 10;

        /// <summary>
        /// 终点最小圆个数
        /// </summary>
        public double SecondGlueMinCir = 0;

        /// <summary>
        /// 终点最大圆个数
        /// </summary>
        public double SecondGlueMaxCir = 10;

        /// <summary>
        /// 终点距离
        /// </summary>
        public double SecondGlueDistance = 10;
        /// <summary>
        /// 第二胶点的圆度
        /// </summary>
        public double SecondGlueCircularity = 0;

        /// <summary>
        /// 腐蚀
        /// </summary>
        public double Erosion = 0.01;
    }
}
