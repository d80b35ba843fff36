namespace Photon
{
    /// <summary>
    /// A building of the battlefield, as the bases of a base battle: it neither moves nor fires.
    /// </summary>
    public class Building : Unit
    {
    }
}
