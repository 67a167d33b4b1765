using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Holds a long; type code 17.
/// </summary>
internal sealed class LongValue : VariantBase
{
    private long _magnitude;

    public long Magnitude()
    {
        return this._magnitude;
    }

    public void Magnitude(long val)
    {
        this._magnitude = val;
    }

    [SpecialName]
    public override object GetBoxed()
    {
        return Magnitude();
    }

    [SpecialName]
    public override void SetBoxed(object value)
    {
        // ulong, float and double use explicit casts, so ulong.MaxValue wraps to -1 and 2.9
        // truncates to 2. Other types go through Convert.ToInt64, which rounds and throws
        // OverflowException when the value is out of range.
        if (value is ulong)
        {
            Magnitude((long)((ulong)value));
            return;
        }
        if (value is float)
        {
            Magnitude((long)((float)value));
            return;
        }
        if (value is double)
        {
            Magnitude((long)((double)value));
            return;
        }
        Magnitude(Convert.ToInt64(value));
    }

    /// <summary>
    /// Copies both the value and the tag.
    /// </summary>
    public override VariantBase Clone()
    {
        LongValue int64Value = new LongValue();
        int64Value.Magnitude(this._magnitude);
        int64Value.Tag(Tag());
        return int64Value;
    }

    [SpecialName]
    public override int GetTypeCode()
    {
        return 17;
    }

    /// <summary>
    /// The tag is copied before the type check, so an unknown code changes the tag and then throws.
    /// Float and double sources truncate; decimal and object sources use Convert.ToInt64, so 2.5m
    /// becomes 2.
    /// </summary>
    public override VariantBase Assign(VariantBase srcValue)
    {
        Tag(srcValue.Tag());
        switch (srcValue.GetTypeCode())
        {
            case 22:
                Magnitude((long)(Convert.ToByte(((ByteValue)srcValue).Value())));
                break;
            case 1:
                Magnitude((long)(((IntValue)srcValue).Value()));
                break;
            case 4:
                Magnitude((long)(((Int16Value)srcValue).GetInt16()));
                break;
            case 21:
                Magnitude((long)(((ShortValue)srcValue).Value()));
                break;
            case 15:
                Magnitude((long)(((CharValue)srcValue).Value()));
                break;
            case 19:
                Magnitude((long)(((UShortValue)srcValue).Value()));
                break;
            case 2:
                Magnitude((long)(((UIntValue)srcValue).Value()));
                break;
            case 17:
                Magnitude(((LongValue)srcValue).Magnitude());
                break;
            case 18:
                Magnitude((long)(((UInt64Variant)srcValue).Value()));
                break;
            case 7:
                Magnitude(Convert.ToInt64(((DecimalValue)srcValue).Value()));
                break;
            case 8:
                Magnitude(Convert.ToInt64(((ObjectValue)srcValue).Content()));
                break;
            case 13:
                Magnitude((long)(((IntPointerValue)srcValue).Value()));
                break;
            case 23:
                Magnitude((long)((ulong)((UnsignedNativeValue)srcValue).UnsignedValue()));
                break;
            case 20:
                Magnitude((long)(((FloatValue)srcValue).Amount()));
                break;
            default:
                throw new ArgumentOutOfRangeException();
            case 5:
                Magnitude((long)(((ByteVariant)srcValue).Value()));
                break;
            case 24:
                Magnitude((long)(((DoubleValue)srcValue).Value()));
                break;
        }
        return this;
    }
}
