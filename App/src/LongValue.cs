/*
 * Variant holding a long with type code 17. SetBoxed casts ulong, float and double directly and
 * sends other objects through Convert.ToInt64. Assign reads the source's type code to pick a cast
 * and widens many numeric variants into the long.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class LongValue : VariantBase
{
    private long _value;

    public long Value()
    {
        return this._value;
    }

    public void Value(long val)
    {
        this._value = val;
    }

    [SpecialName]
    public override object GetBoxed()
    {
        return Value();
    }

    [SpecialName]
    public override void SetBoxed(object value)
    {
        // In the default unchecked context a ulong above long.MaxValue wraps, so
        // 18446744073709551615 becomes -1.
        if (value is ulong)
        {
            Value((long)((ulong)value));
            return;
        }
        // Float and double casts truncate toward zero, so 2.9 gives 2 and -2.9 gives -2, whereas
        // Convert.ToInt64 would round.
        if (value is float)
        {
            Value((long)((float)value));
            return;
        }
        if (value is double)
        {
            Value((long)((double)value));
            return;
        }
        // Convert.ToInt64 throws on values out of range or not convertible, and parses strings.
        Value(Convert.ToInt64(value));
    }

    public override VariantBase Clone()
    {
        LongValue int64Value = new LongValue();
        int64Value.Value(this._value);
        int64Value.Tag(Tag());
        return int64Value;
    }

    [SpecialName]
    public override int GetTypeCode()
    {
        return 17;
    }

    public override VariantBase Assign(VariantBase srcValue)
    {
        // The tag is copied first, so an unknown type code still changes it before throwing.
        Tag(srcValue.Tag());
        switch (srcValue.GetTypeCode())
        {
            case 22:
                Value(Convert.ToByte(((ByteValue)srcValue).Value()));
                break;
            case 1:
                Value(((IntValue)srcValue).Value());
                break;
            case 4:
                Value(((Int16Value)srcValue).Value());
                break;
            case 21:
                Value(((ShortValue)srcValue).Value());
                break;
            case 15:
                Value(((CharValue)srcValue).Value());
                break;
            case 19:
                Value(((UShortValue)srcValue).Value());
                break;
            case 2:
                Value(((UIntValue)srcValue).Value());
                break;
            case 17:
                Value(((LongValue)srcValue).Value());
                break;
            case 18:
                Value((long)(((UInt64Variant)srcValue).Value()));
                break;
            case 7:
                // Convert.ToInt64 rounds a decimal to the nearest integer, with ties going to
                // even, and throws on overflow.
                Value(Convert.ToInt64(((DecimalValue)srcValue).Value()));
                break;
            case 8:
                Value(Convert.ToInt64(((ObjectValue)srcValue).Content()));
                break;
            case 13:
                Value(((IntPointerValue)srcValue).Value());
                break;
            case 23:
                Value((long)((ulong)((UnsignedNativeValue)srcValue).UnsignedValue()));
                break;
            case 20:
                Value((long)(((FloatValue)srcValue).Value()));
                break;
            // The default placement does not matter; any code not listed throws.
            default:
                throw new ArgumentOutOfRangeException();
            case 5:
                Value(((ByteVariant)srcValue).Value());
                break;
            case 24:
                Value((long)(((DoubleValue)srcValue).Value()));
                break;
        }
        return this;
    }
}
