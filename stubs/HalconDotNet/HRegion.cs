// Stand-in for HALCON's HalconDotNet.HRegion (the vision library cannot be had here).
using System;

namespace HalconDotNet
{
    [Serializable]
    public class HRegion : IDisposable
    {
        public HRegion()
        {
        }

        public void Dispose()
        {
        }
    }
}
