/*
 * Connects to a COM object's outgoing event interface. The constructor keeps the object as a
 * connection point container, and Init later looks up the matching connection point and starts an
 * empty list of sink helpers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
namespace XSSealComLib
{
internal sealed partial class _ISealOperatorEvents_EventProvider: XSSealComLib._ISealOperatorEvents_Event, System.IDisposable 
{
	
	// Private members

	private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
	/// <summary>
	/// Created only in Init, so it stays null until Init runs.
	/// </summary>
	private ArrayList m_aEventSinkHelpers;
	private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;



	// Event provider methods

	private void Init() {
		IConnectionPoint pCP = null;
		Guid g_IID__ISealOperatorEvents = new System.Guid(new byte[] { 0x0e,0x83,0xe1,0x58,0xfc,0x91,0x2c,0x42,0xa9,0x6f,0x43,
		                     0x43,0x53, 0x4a, 0xe8, 0x19 });

		// The interface ID is passed by ref; the GUID built above selects which event interface to
		// find.
		m_ConnectionPointContainer.FindConnectionPoint(ref g_IID__ISealOperatorEvents,out pCP);

		m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;
		m_aEventSinkHelpers = new ArrayList();

	}



	public _ISealOperatorEvents_EventProvider(System.Object container) {
		// The cast throws InvalidCastException if the object is not an IConnectionPointContainer.
		m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer  )container;
	}



	public void Dispose() {
		Finalize();
		System.GC.SuppressFinalize(this);
	}
}
}
