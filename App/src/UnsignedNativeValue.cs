/*
 * Variant holding a native unsigned integer with type code 23. SetBoxed unboxes directly, so the
 * boxed object must already be that exact type. Assign reads the source's type code to pick a
 * conversion and copies the tag first, so an unknown code still changes the tag before throwing.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class UnsignedNativeValue : VariantBase
{
    private nuint _value;

    public nuint UnsignedValue()
    {
        return this._value;
    }

    public void UnsignedValue(nuint val)
    {
        this._value = val;
    }

    public override VariantBase Clone()
    {
        UnsignedNativeValue uint64Value = new UnsignedNativeValue();
        uint64Value.UnsignedValue(this._value);
        uint64Value.Tag(Tag());
        return uint64Value;
    }

    [SpecialName]
    public override object GetBoxed()
    {
        return UnsignedValue();
    }

    [SpecialName]
    public override void SetBoxed(object value)
    {
        UnsignedValue((nuint)value);
    }

    [SpecialName]
    public override int GetTypeCode()
    {
        return 23;
    }

    public override VariantBase Assign(VariantBase srcValue)
    {
        Tag(srcValue.Tag());
        switch (srcValue.GetTypeCode())
        {
            case 23:
                UnsignedValue(((UnsignedNativeValue)srcValue).UnsignedValue());
                break;
            case 5:
                UnsignedValue(((ByteVariant)srcValue).Value());
                break;
            case 21:
                // Signed sources pass through ulong, so on a 64-bit process -1 becomes
                // 18446744073709551615.
                UnsignedValue((UIntPtr)(ulong)(((ShortValue)srcValue).Value()));
                break;
            default:
                throw new ArgumentOutOfRangeException();
            case 1:
                UnsignedValue((UIntPtr)(ulong)(((IntValue)srcValue).Value()));
                break;
            case 19:
                UnsignedValue(((UShortValue)srcValue).Value());
                break;
            case 2:
                UnsignedValue(((UIntValue)srcValue).Value());
                break;
            case 17:
                UnsignedValue((UIntPtr)(ulong)(((LongValue)srcValue).Value()));
                break;
            case 18:
                UnsignedValue((UIntPtr)(((UInt64Variant)srcValue).Value()));
                break;
            case 8:
                UnsignedValue((nuint)(((ObjectValue)srcValue).Content()));
                break;
            case 20:
                // Float and double sources are truncated toward zero by the ulong cast.
                UnsignedValue((UIntPtr)((ulong)(((FloatValue)srcValue).Value())));
                break;
            case 7:
                // Convert.ToUInt64 rounds the decimal and throws OverflowException for negative or
                // too-large values.
                UnsignedValue(new UIntPtr(Convert.ToUInt64(((DecimalValue)srcValue).Value())));
                break;
            case 24:
                UnsignedValue((UIntPtr)((ulong)(((DoubleValue)srcValue).Value())));
                break;
        }
        return this;
    }
}
