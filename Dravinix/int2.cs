/// <summary>
/// A pair of grid indices of the terrain mesh.
/// </summary>
public struct int2
{
    public int x;
    public int y;

    public int2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
