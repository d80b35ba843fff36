namespace XLua.TemplateEngine
{
    /// <summary>
    /// Values 0 to 2 in order.
    /// </summary>
    public enum TokenType
    {
        Code,	     //<%语句%>    
        Eval,	     //<%=表达式 %>
        Text,	     //普通文本字符
    }
}
