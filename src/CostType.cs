/// <summary>
/// Kinds of cost a price can be shown in; Premium is the only one.
/// </summary>
public enum CostType
{
    Premium,
}
