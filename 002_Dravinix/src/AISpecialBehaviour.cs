public class AISpecialBehaviour
{
}
