// Stand-in for LeanCloud realtime's typed messages (IAVIMMessage, AVIMTypedMessage and the attributes that name a message class and its fields).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LeanCloud.Realtime
{
    public interface IAVIMMessage { }

    // A message whose properties travel as named fields (see AVIMMessageFieldNameAttribute).
    public class AVIMTypedMessage : IAVIMMessage
    {
        // Given by the conversation the message is sent to.
        public string Id { get; set; }

        public string ConversationId { get; set; }

        public long ServerTimestamp { get; set; }

        [AVIMMessageFieldName("_lctext")]
        public string TextContent { get; set; }

        // JSON of the message: its type code under "_lctype" and every named field.
        public string Serialize()
        {
            var fields = new Dictionary<string, object>();
            var typeInt = (AVIMTypedMessageTypeIntAttribute)Attribute.GetCustomAttribute(GetType(), typeof(AVIMTypedMessageTypeIntAttribute));
            if (typeInt != null)
            {
                fields["_lctype"] = typeInt.TypeInteger;
            }
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                var field = (AVIMMessageFieldNameAttribute)Attribute.GetCustomAttribute(p, typeof(AVIMMessageFieldNameAttribute));
                if (field != null)
                {
                    fields[field.FieldName] = p.GetValue(this);
                }
            }
            return MiniJSON.Json.Serialize(fields);
        }
    }

    // The class name a message type is registered under.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AVIMMessageClassNameAttribute : Attribute
    {
        public string ClassName { get; private set; }

        public AVIMMessageClassNameAttribute(string className)
        {
            ClassName = className;
        }
    }

    // The wire field name of a message property.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AVIMMessageFieldNameAttribute : Attribute
    {
        public string FieldName { get; private set; }

        public AVIMMessageFieldNameAttribute(string fieldName)
        {
            FieldName = fieldName;
        }
    }

    // The numeric type code of a message class.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AVIMTypedMessageTypeIntAttribute : Attribute
    {
        public int TypeInteger { get; private set; }

        public AVIMTypedMessageTypeIntAttribute(int typeInt)
        {
            TypeInteger = typeInt;
        }
    }
}
