public struct int2
{
}
