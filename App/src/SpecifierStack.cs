using System.Collections.Generic;

/// <summary>
/// Last in, first out: the builders add the outermost layer first, so Pop yields the innermost.
/// </summary>
internal sealed class SpecifierStack<T>
{
    private readonly List<T> _items = new List<T>();

    public int Count
    {
        get { return this._items.Count; }
    }

    public void Add(T item)
    {
        this._items.Add(item);
    }

    public T Pop()
    {
        T item = this._items[this._items.Count - 1];
        this._items.RemoveAt(this._items.Count - 1);
        return item;
    }
}
