/// <summary>
/// DONT_REQUIRE_LISTENER comes first, so it is value 0 and default(MessengerMode).
/// </summary>
public enum MessengerMode {
	DONT_REQUIRE_LISTENER,
	
	REQUIRE_LISTENER,
}
