/// <summary>
/// Enumerates five reward values, numbered zero through four in declaration order.
/// </summary>
public enum reward
{
    /// <summary>
    /// RemoveAdds is zero, so an unset reward defaults to it.
    /// </summary>
    RemoveAdds, Produst1, Produst2, Produst3, Product4
}
