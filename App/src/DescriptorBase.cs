/// <summary>
/// Base of the descriptors a Slot holds; each kind of descriptor gives its kind byte.
/// </summary>
internal abstract class DescriptorBase
{
    public abstract byte GetKind();
}
