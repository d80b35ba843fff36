/// <summary>
/// DontRequireListener comes first, so it is value 0 and default(MessengerMode).
/// </summary>
public enum MessengerMode {
	DontRequireListener,
	
	RequireListener,
}
