public class NPCWaveItem
{
}
