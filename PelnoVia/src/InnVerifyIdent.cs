using System.Data;
using System.Reflection;

namespace PelnoVia;

internal class InnVerifyIdent
{
	/// <summary>
	/// Static, so every caller in the process shares this one table.
	/// </summary>
	private static DataTable DTdt;

	private static bool ident(string code)
	{
		// The result is unboxed to bool; any other returned type throws InvalidCastException.
		return (bool)loader.qr.gsj(null, MethodBase.GetCurrentMethod(), 3691084u, 512, 3691052u, 32u, 16771524u, 16162092u, 295)
			.gtk(null, new object[1] { code });
	}
}
