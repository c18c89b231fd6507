using System;
using System.Collections;
using System.Text;

/// <summary>
/// Encapsulates a recursive tree of data, where each node may have an arbitrary number
/// of children.
/// </summary>
internal sealed class TreeNode
{
    /// <summary>
    /// Gets the child nodes contained in this node.
    /// </summary>
    protected IList Children;

    /// <summary>
    /// Gets the depth of this node within the tree.
    /// </summary>
    protected int Level;

    /// <summary>
    /// Gets the context collection of this node.
    /// </summary>
    protected IChannelCollection Context;

    /// <summary>
    /// Gets the parent node of this node.
    /// </summary>
    protected TreeNode Parent;

    /// <summary>
    /// Gets the details collection of this node.
    /// </summary>
    protected IChannelCollection Details;

    /// <summary>
    /// Gets the label of this node.
    /// </summary>
    protected string Label;

    /// <summary>
    /// Determines whether this node is active or not.
    /// </summary>
    protected bool IsActive;

    /// <summary>
    /// Constructs a new tree node.
    /// </summary>
    /// <param name="children">The child nodes contained in this node.</param>
    /// <param name="level">The depth of this node within the tree.</param>
    /// <param name="context">The context collection of this node.</param>
    /// <param name="parent">The parent node of this node.</param>
    /// <param name="details">The details collection of this node.</param>
    /// <param name="label">The label of this node.</param>
    /// <param name="isActive">Whether this node is active or not.</param>
    public TreeNode(IList children, int level, IChannelCollection context, TreeNode parent, IChannelCollection details, string label, bool isActive)
    {
        // Add the data.
        ArrayList addRange = new ArrayList();

        // A null list gives an empty child list. Other lists are copied, so later changes to the
        // caller's list do not reach this node.
        if (children != null)
        {
            addRange.AddRange(children);
        }

        // Set the fields.
        this.Children = addRange;
        this.Level = level;
        this.Context = context;
        this.Parent = parent;
        this.Details = details;
        this.Label = label;
        this.IsActive = isActive;
    }

    /// <summary>
    /// Gets the depth of this node within the tree.
    /// </summary>
    /// <returns>The depth of this node.</returns>
    public int GetLevel()
    {
        return Level;
    }

    /// <summary>
    /// Returns all of the child nodes contained in this node.
    /// </summary>
    /// <returns>A read-only view of the children of this node.</returns>
    public IEnumerable GetChildren()
    {
        // The wrapper stays live: nodes added or removed later through this node show up in it,
        // but callers cannot change the list through it.
        return ArrayList.ReadOnly(this.Children);
    }

    public bool GetIsActive()
    {
        return IsActive;
    }

    public void SetIsActive(bool isActive)
    {
        IsActive = isActive;
    }

    /// <summary>
    /// Returns a copy of the details collection of this node.
    /// </summary>
    public IChannelCollection GetDetails()
    {
        return new ObjectSet(Details);
    }

    /// <summary>
    /// Gets the label of this node.
    /// </summary>
    public string GetLabel()
    {
        return Label;
    }

    public bool HasChildren()
    {
        // Children is never null, because the constructor always assigns a list.
        return Children.Count > 0;
    }

    /// <summary>
    /// Returns a copy of the context collection of this node.
    /// </summary>
    public IChannelCollection GetContext()
    {
        return new ObjectSet(Context);
    }

    public void SetContext(IChannelCollection context)
    {
        Context = new ObjectSet(context);
    }

    public TreeNode GetParent()
    {
        return Parent;
    }

    public void SetParent(TreeNode parent)
    {
        Parent = parent;
    }

    /// <summary>
    /// Adds a child node to this node.
    /// </summary>
    /// <param name="child">The child node to add.</param>
    public void AddChild(TreeNode child)
    {
        // The old parent is not told. A child added to two nodes sits in both lists but links back
        // only to the last one.
        child.SetParent(this);

        Children.Add(child);
    }

    public void RemoveChild(TreeNode child)
    {
        // The removed child keeps its parent link; this method does not clear it.
        this.Children.Remove(child);
    }

    #region Overrides

    public override string ToString()
    {
        // The root is printed with no indentation.
        return this.ToString(String.Empty);
    }

    #endregion

    #region Helper Methods

    public string ToString(string indent)
    {
        // Activate the stringbuilder
        StringBuilder sb = new StringBuilder();

        // Append an indentation
        sb.Append(indent);

        // Add the label
        sb.Append(Label);
        sb.Append(" {");
        sb.Append(Environment.NewLine);

        // Iterate through each child node of this node
        foreach (TreeNode node in Children)
        {
            // Each level adds two spaces, so a grandchild of the root is indented four spaces.
            sb.Append(node.ToString(indent + "  "));
        }
        // The closing brace lines up with the label it closes.
        sb.Append(indent);
        sb.Append('}');
        sb.Append(Environment.NewLine);

        return sb.ToString();
    }

    public object CloneObject()
    {
        return this.DeepCopy();
    }

    public TreeNode DeepCopy()
    {
        // The copy starts with no parent, so a caller attaching it elsewhere must link it. Level
        // is kept as is, not recomputed.
        TreeNode rootNode = new TreeNode(new ArrayList(), this.Level, new ObjectSet(this.Context), null, new ObjectSet(this.Details), this.Label, this.IsActive);

        // Recursion goes as deep as the tree, so every descendant is copied and none is shared
        // with the source.
        foreach (object item in this.Children)
        {
            TreeNode cloned = ((TreeNode)item).DeepCopy();

            // AddChild sets the parent again, so this call only repeats it.
            cloned.SetParent(rootNode);
            rootNode.AddChild(cloned);
        }

        return rootNode;
    }
    #endregion
}
