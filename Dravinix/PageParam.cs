using System.Collections.Generic;

/// <summary>
/// Named values handed to a page when it is shown, e.g. PageParam.Hash("Index", 1).
/// </summary>
public class PageParam : Dictionary<string, object>
{
    /// <summary>
    /// Builds a PageParam from alternating keys and values; a later key replaces an earlier one.
    /// </summary>
    public static PageParam Hash(params object[] args)
    {
        var param = new PageParam();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            param[(string)args[i]] = args[i + 1];
        }
        return param;
    }

    /// <summary>
    /// A key set to null counts as not given (ConfirmPage.Show nulls the keys of the other button form).
    /// </summary>
    public new bool ContainsKey(string key)
    {
        object value;
        return TryGetValue(key, out value) && value != null;
    }
}
