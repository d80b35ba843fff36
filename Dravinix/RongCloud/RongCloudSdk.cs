/*
 * Defines message payload types that derive from RCMessageContent and hold only properties, with
 * no logic of their own. The group operation and group request messages take every field through
 * their constructors. The contact, discussion and group notification messages have empty
 * constructors and are filled through their setters.
 */
using UnityEngine;
using RongCloud;

namespace RongCloud
{
	/// <summary>
	/// Carries who acted on a group, the operation name, and free-form data, message and extra
	/// strings; the constructor assigns all five.
	/// </summary>
	public class GroupOperationMessage : RCMessageContent
	{
	    public GroupOperationMessage(string operatorUserId, string operation, string data, string message, string extra)
		{
			this.operatorUserId = operatorUserId;
			this.operation = operation;
			this.data = data;
			this.message = message;
			this.extra = extra;
		}

		public string operatorUserId { get; set; }

		public string operation { get; set; }

		public string data { get; set; }

		public string message { get; set; }

		public string extra { get; set; }
	}

	/// <summary>
	/// Same shape as GroupOperationMessage, but with operatorUserAlias in place of operation.
	/// </summary>
	public class GroupRequestMessage : RCMessageContent
	{
		public GroupRequestMessage(string operatorUserId, string operatorUserAlias, string data, string message, string extra)
		{
			this.operatorUserId = operatorUserId;
			this.operatorUserAlias = operatorUserAlias;
			this.data = data;
			this.message = message;
			this.extra = extra;
		}

		public string operatorUserId { get; set; }

		public string operatorUserAlias { get; set; }

		public string data { get; set; }

		public string message { get; set; }

		public string extra { get; set; }
	}

	/// <summary>
	/// A plain name and data pair, both set by the constructor.
	/// </summary>
	public class RCCommandNotificationMessage : RCMessageContent
	{
		public RCCommandNotificationMessage(string name, string data)
		{
			this.name = name;

			this.data = data;
		}

		public string name { get; set; }

		public string data { get; set; }
	}

	/// <summary>
	/// Built empty; callers set the operation and the source and target user ids afterward, and any
	/// property left unset stays null.
	/// </summary>
	public class RCContactNotificationMessage : RCMessageContent
	{
		public RCContactNotificationMessage()
		{
		}

		public string operation { get; set; }

		public string sourceUserId { get; set; }

		public string targetUserId { get; set; }

		public string message { get; set; }

		public string extra { get; set; }
	}

	public class RCDiscussionNotificationMessage : RCMessageContent
	{
		public RCDiscussionNotificationMessage()
		{
		}

		/// <summary>
		/// The kind of discussion event is an RCDiscussionNotificationType value rather than a
		/// string.
		/// </summary>
		public RCDiscussionNotificationType type { get; set; }

		public string operatorId { get; set; }

		public string extension { get; set; }
	}

	/// <summary>
	/// Same properties as GroupOperationMessage, but they are filled through setters instead of
	/// constructor arguments.
	/// </summary>
	public class RCGroupNotificationMessage : RCMessageContent
	{
		public RCGroupNotificationMessage()
		{
		}

		public string operatorUserId { get; set; }

		public string operation { get; set; }

		public string data { get; set; }

		public string message { get; set; }

		public string extra { get; set; }
	}
}
