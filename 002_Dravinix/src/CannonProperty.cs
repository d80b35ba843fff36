using ObscuredTypes;

public class CannonProperty
{
}
