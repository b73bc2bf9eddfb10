/// <summary>
/// Three modes by declaration order: Off is 0, ReliableDeltaCompressed is 1 and Unreliable is 2.
/// </summary>
public enum ViewSynchronization { 
		Off, 
		ReliableDeltaCompressed, 
		Unreliable}
