/*
 * Holds a kind byte, an index and a DescriptorBase node, read and set through overloaded accessor
 * pairs. The kind is stored on its own and is not taken from the node.
 */
using System;

internal sealed class Slot
{
    private byte _kind;
    private int _index;
    private DescriptorBase _node;

    public Slot()
    {
    }

    public byte Kind()
    {
        return this._kind;
    }

    public int Index()
    {
        return this._index;
    }

    public DescriptorBase Node()
    {
        return this._node;
    }

    public void Kind(byte val)
    {
        this._kind = val;
    }

    public void Index(int val)
    {
        this._index = val;
    }

    public void Node(DescriptorBase val)
    {
        this._node = val;
    }
}
