public enum AIMoveStateType
{
}
