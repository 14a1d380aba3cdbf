using System.Collections;

/// <summary>
/// XML node with paths
/// </summary>
public class XMLNode : Hashtable
{
    /// <summary>
    /// Get list of nodes
    /// </summary>
    public XMLNodeList GetNodeList(string path)
    {
        return GetObject(path) as XMLNodeList;
    }
	
	/// <summary>
	/// Get node
	/// </summary>
	public XMLNode GetNode(string path)
	{
		return GetObject(path) as XMLNode;
	}

    /// <summary>
    /// Get value by string
    /// </summary>
    public string GetValue(string path)
    {
        return GetObject(path) as string;
    }

    /// <summary>
    /// Get object by node path
    /// </summary>
    private object GetObject(string path)
    {
        // Path parts are split on '>'; a part after a list is parsed as an index, e.g.
        // "items>2>name".
        string[] nodes = path.Split('>');

        XMLNode node = this;
        XMLNodeList list = null;

        bool isList = false;
        for (int i = 0; i < nodes.Length; i++)
        {
            if (isList)
            {
                // Throws if the index part is not a number or out of range.
                node = (XMLNode)list[int.Parse(nodes[i])];
                isList = false;
            }
            else
            {
                object o = node[nodes[i]];
                if (o is ArrayList)
                {
                    list = (XMLNodeList)o;
                    isList = true;
                }
                else
                {
                    // A leaf value ends the walk early, and any remaining path parts are ignored.
                    return o;
                }
            }
        }

        // A path ending at a list returns the list itself.
        if (isList)
            return list;

        return node;
    }
}
