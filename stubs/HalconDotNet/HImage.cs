// Stand-in for HALCON's HalconDotNet.HImage (the vision library cannot be had here).
using System;

namespace HalconDotNet
{
    /// <summary>
    /// A grey image: width, height and one byte per pixel.
    /// </summary>
    [Serializable]
    public class HImage : IDisposable
    {
        public HImage()
        {
        }

        public void Dispose()
        {
        }
    }
}
