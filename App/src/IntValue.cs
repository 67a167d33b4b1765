/// <summary>
/// Variant holding an int with type code 1. Assign accepts only another type-1 source, and Clone
/// copies both value and tag.
/// </summary>
internal sealed class IntValue : NullVariant
{
    private int _value;

    public int Value()
    {
        return this._value;
    }

    public void Value(int val)
    {
        this._value = val;
    }

    public override int GetTypeCode()
    {
        return 1;
    }

    public override VariantBase Assign(VariantBase srcValue)
    {
        // The tag is copied before the type check, so a rejected source still overwrites this tag.
        Tag(srcValue.Tag());
        int type = srcValue.GetTypeCode();
        if (type != 1)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        else
        {
            Value(((IntValue)srcValue).Value());
        }
        return this;
    }

    public override VariantBase Clone()
    {
        IntValue int32Value = new IntValue();
        int32Value.Value(this._value);
        int32Value.Tag(Tag());
        return int32Value;
    }
}
