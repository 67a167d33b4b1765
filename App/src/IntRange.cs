/// <summary>
/// Descriptor holding start and end ints and reporting the fixed kind code 4. Nothing here checks
/// the order of start and end.
/// </summary>
internal sealed class IntRange : DescriptorBase
{
    private int _start;

    private int _end;

    public int Start()
    {
        return this._start;
    }

    public int End()
    {
        return this._end;
    }

    public void Start(int val)
    {
        this._start = val;
    }

    public void End(int val)
    {
        this._end = val;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override byte GetKind()
    {
        return 4;
    }
}
