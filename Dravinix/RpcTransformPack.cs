/// <summary>
/// Carries position and rotation components as strings plus a timestamp; the string constructor
/// fills them through the base class.
/// </summary>
public class RpcTransformPack : SerializePropertyBase
{
    public string posX;
    public string posY;
    public string posZ;

    public string rotX;
    public string rotY;
    public string rotZ;
    public string rotW;

    public double timestamp;

    public RpcTransformPack() { }
    public RpcTransformPack(string str) : base(str) { }
}
