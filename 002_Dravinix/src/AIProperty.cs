public static class AIProperty
{
}
