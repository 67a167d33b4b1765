/*
 * Carries a window handle, title and class name. The overloads with no argument read a field and
 * those with one write it. The setters change the struct in place, so calling them on a copy
 * leaves the original unchanged.
 */
using System;

public struct HandleInfo
{
    private nint _handle;

    private string _title;

    private string _className;

    public nint Handle()
    {
        return this._handle;
    }

    public string Title()
    {
        return this._title;
    }

    public string ClassName()
    {
        return this._className;
    }

    public void Handle(nint value)
    {
        this._handle = value;
    }

    public void Title(string value)
    {
        this._title = value;
    }

    public void ClassName(string value)
    {
        this._className = value;
    }
}
