public class BossWaveData
{
}
