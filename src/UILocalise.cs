using Data;

/// <summary>
/// Text for a string-table key in the current language, formatted with any arguments; the key itself when
/// the language has no text for it.
/// </summary>
public static class UILocalise
{
    public static string GetLocalizedString(string key, params object[] args)
    {
        string text = Database.Instance.GetData<StringTableData>().GetString(key);
        if (text == null)
        {
            return key;
        }
        return args != null && args.Length > 0 ? string.Format(text, args) : text;
    }
}
