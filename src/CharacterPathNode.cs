/*
 * A node that also runs in edit mode, for character pathfinding. Each node lists its neighbours in
 * connectedNodes and carries an occupied flag. It also stores A* working values (gCost, hCost,
 * parent), and their sum, FCost, ranks nodes during a search.
 */
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class CharacterPathNode : MonoBehaviour
{
    #region Unity member variables
    public CharacterPathNode addNode;
    public bool finish;
    public bool clear;
    public CharacterPathNode[] connectedNodes;
    public bool occupied;
    #endregion

    #region A* pathfinding variables
    [HideInInspector] public float hCost;
    [HideInInspector] public float gCost;
    [HideInInspector] public CharacterPathNode parent;
    public float FCost { get { return gCost + hCost; } }
    #endregion

    #region Private methods

    private void Start()
    {
    }

    #endregion

    #region Public methods
    /// <summary>
    /// Appends node, then links back from node unless it already lists this node. The reverse call
    /// finds the link just added and stops there, so the two nodes end up connected both ways.
    /// </summary>
    public void AddNode(CharacterPathNode node)
    {
        var temp = connectedNodes.ToList();
        temp.Add(node);
        connectedNodes = temp.ToArray();
        
        if (!node.connectedNodes.Contains(this))
            node.AddNode(this);
    }

    /// <summary>
    /// Only this node's list changes; node keeps any link it has back to this one.
    /// </summary>
    public void RemoveNode(CharacterPathNode node)
    {
        var temp = connectedNodes.ToList();
        temp.Remove(node);
        connectedNodes = temp.ToArray();
    } 
    #endregion
}
