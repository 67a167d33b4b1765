/// <summary>
/// Base of the variant values: a tag plus virtual members that the value classes override.
/// </summary>
internal class VariantBase
{
    private object _tag;

    public object Tag()
    {
        return this._tag;
    }

    public void Tag(object val)
    {
        this._tag = val;
    }

    public virtual VariantBase Clone()
    {
        return (VariantBase)MemberwiseClone();
    }

    public virtual object GetBoxed()
    {
        return null;
    }

    public virtual void SetBoxed(object value)
    {
        throw new System.NotSupportedException();
    }

    public virtual int GetTypeCode()
    {
        return 0;
    }

    /// <summary>
    /// Copies only the tag.
    /// </summary>
    public virtual VariantBase Assign(VariantBase srcValue)
    {
        Tag(srcValue.Tag());
        return this;
    }
}
