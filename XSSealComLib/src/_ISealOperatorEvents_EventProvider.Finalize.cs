using System.Runtime.InteropServices;
namespace XSSealComLib
{
internal sealed partial class _ISealOperatorEvents_EventProvider
{
	// Releases the connection point that Init looked up, and the sink list it made.
	public void Finalize() {
		if (m_ConnectionPoint != null) {
			Marshal.ReleaseComObject(m_ConnectionPoint);
			m_ConnectionPoint = null;
		}
		m_aEventSinkHelpers = null;
	}
}
}
