using ObscuredTypes;

public class DecoyProperty
{
}
