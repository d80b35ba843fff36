/// <summary>
/// Base chat message for display: text, sender details, draft flag and time, with a loggable
/// ToString.
/// </summary>
public abstract class DisplayMsg
{
	public string msg;

	public string senderId;

	public string senderAlias;

	public string senderAvatar;

	public bool isDraft;

	public long time;

	public override string ToString()
	{
		return $"msg : {msg}, senderId : {senderId}, senderAlias : {senderAlias},time : {time}, isDraft : {isDraft}";
	}
}
