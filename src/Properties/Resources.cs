/*
 * Exposes the embedded "xkas" resource as raw bytes, looked up with the shared resource culture.
 */
using System.Windows.Forms;

namespace SNEStuff.Properties {
	internal partial class Resources
	{
		internal static byte[] xkas {
			get {
				object obj = ResourceManager.GetObject("xkas", resourceCulture);
				return ((byte[])(obj));
			}
		}
	}
}
