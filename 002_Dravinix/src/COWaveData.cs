public class COWaveData
{
}
