public enum ChatMsgType
{
}
