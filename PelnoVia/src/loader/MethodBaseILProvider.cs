using System.Reflection.Emit;
using System.Reflection;
using IronPython.Hosting;

namespace loader {
	/// <summary>
	/// Holds a method and the raw bytes of its compiled body.
	/// </summary>
	public class MethodBaseILProvider : rx {
		private MethodBase m_method;
		private byte[] m_byteArray;
	}
}
