namespace XSSealComLib
{
	// The event interface of the seal component's source interface _ISealOperatorEvents.
	public interface _ISealOperatorEvents_Event
	{
	}
}
