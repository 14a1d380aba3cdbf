using System.Collections;

/// <summary>
/// List of XMLNode
/// </summary>
public class XMLNodeList : ArrayList
{
    /// <summary>
    /// Select last node and delete on from list
    /// </summary>
    public XMLNode Pop()
    {
        // Throws on an empty list.
        XMLNode node = (XMLNode)this[Count - 1];
        Remove(node);
        return node;
    }

    /// <summary>
    /// Add node to the end of the list
    /// </summary>
    public int Push(XMLNode item)
    {
        Add(item);
        // Returns the new count, not the index of the added item.
        return this.Count;
    }
}
