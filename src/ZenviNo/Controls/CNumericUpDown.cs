/*
 * Numeric box whose Maximum starts at IPEndPoint.MaxPort, 65535, so any port number fits.
 */
using System.Net;
using System.Windows.Forms;

namespace ZenviNo.Controls
{
    /// <summary>
    /// 数值框，上限可填端口号
    /// </summary>
    public class CNumericUpDown : NumericUpDown
    {
        public CNumericUpDown()
        {
            Maximum = IPEndPoint.MaxPort;
        }
    }
}
